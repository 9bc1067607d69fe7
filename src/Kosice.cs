/*
 * Supplies sprites and layout constants for the Kosice building. InitBuild resets three flags.
 * After that, the first GetSprite call returns one of the first six base parts, and the first
 * GetSpriteSpawn call returns baseParts[0]; later spawns return rubble. Later GetSprite calls move
 * between two ranges of base parts: they switch to the range from 8 up after index 1 or 2 and
 * return after index 11 or 12.
 */
using UnityEngine;

public class Kosice : MonoBehaviour, IBuildingSprites
{
    public static Kosice Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite rubble;
    public Sprite[] baseParts;
    public Sprite[] comboParts;
    public Sprite flag;

    bool isFirst;
    bool isEnvironment;
    bool isSwitchParts;

    //Instance
    void Awake()
    {
        Instance = this;
    }

    public float GetCameraOffestY()
    {
        return 0;
    }

    public Vector2 GetDrawSizeMainBase()
    {
        return new Vector2(10.45f, 14.11f);
    }

    public int GetFirstPartOffest()
    {
        return 3;
    }

    public Sprite GetFlag()
    {
        return flag;
    }

    public Sprite GetMainBase()
    {
        return mainBase;
    }

    public Vector2 GetPositionMainBase()
    {
        return new Vector2(2, -2.34f);
    }

    public Sprite GetRubble(Vector2 scale)
    {
        return rubble;
    }

    /// <summary>
    /// InitBuild sets isFirst, so this block runs from the second call onward.
    /// </summary>
    public Sprite GetSprite(Vector2 scale)
    {
        if (!isFirst)
        {

            int index = 0;

            if (scale.x > 1.5f)
            {
                if (!isSwitchParts)
                {
                    // Picks indices 0..5. Below 3.2, a 3 becomes 5 and a 4 becomes 6; below 1.7, a
                    // 6 becomes 0. For example, scale.x 1.6 rolling 4 ends at 0.
                    index = Random.Range(0, 6);

                    if (scale.x < 3.2)
                    {
                        if (index == 3)
                        {
                            index = 5;
                        }
                        if (index == 4)
                        {
                            index = 6;
                        }
                    }
                    if (scale.x < 1.7 && index == 6)
                    {
                        index = 0;
                    }
                }

                else
                {
                    // In switched mode, picking 11 or 12 sends the next call back to the 0..5
                    // range.
                    index = Random.Range(8, baseParts.Length);
                }

                if (index == 1 || index == 2)
                {
                    if (!isSwitchParts)
                    {
                        isSwitchParts = true;
                    }



                }

                if (index == 11 || index == 12)
                {
                    if (isSwitchParts)
                    {
                        isSwitchParts = false;
                    }
                }
            }
            else
            {
                // Up to 1.5 the last base part is excluded, and the switch flag is neither read
                // nor changed.
                index = Random.Range(8, baseParts.Length - 1);
            }
            return baseParts[index];
        }
        isFirst = false;
        return baseParts[Random.Range(0, 6)];
    }

    public Sprite GetSpriteCombo(Vector2 scale, int index)
    {
        // Above 3.85 returns the combo sprite at the caller's index; otherwise it returns a normal
        // part, which also advances the switch state.
        if (scale.x > 3.85)
        {
            return comboParts[index];
        }
        return GetSprite(scale);
    }

    public Sprite GetSpriteSpawn(Vector2 scale)
    {
        if (isEnvironment)
        {
            isEnvironment = false;
            return baseParts[0];
        }
        return rubble;
    }

    public Sprite GetTop()
    {
        return top;
    }

    public float GetTopOffestY()
    {
        return -0.1f;
    }

    public void InitBuild()
    {
        isSwitchParts = false;
        isFirst = true;
        isEnvironment = true;
    }
}
