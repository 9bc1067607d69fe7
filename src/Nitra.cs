/*
 * Supplies sprites and layout constants for the Nitra building, keeping state between calls so
 * floors follow patterns. Above 2.5, GetSprite cycles a counter that inserts one of the first two
 * base parts every third call. It also alternates filler floors (baseParts[0]) with window floors
 * and never repeats a window type on two window floors in a row. Up to 2.5 it picks upper parts,
 * avoiding the previous one when scale.x is over 1.2. GetSpriteCombo marks that the next window
 * step should use index 1.
 */
using UnityEngine;

public class Nitra : MonoBehaviour, IBuildingSprites
{
    public static Nitra Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite rubble;
    public Sprite[] baseParts;
    public Sprite[] upParts;
    public Sprite[] comboParts;
    public Sprite[] flags;

    int basePartIndex;
    bool isSpace;
    bool isBasicDoubleWindow;
    bool isBasicGreenWindow;
    bool isBasicWhiteWindow;
    bool isCombo;
    int previousPart;

    //Instance
    void Awake()
    {
        Instance = this;
    }

    public float GetCameraOffestY()
    {
        return 0f;
    }

    public Vector2 GetDrawSizeMainBase()
    {
        return new Vector2(10.85f, 12.41f);
    }

    public int GetFirstPartOffest()
    {
        return 2;
    }

    public Sprite GetFlag()
    {
        return flags[Random.Range(0, flags.Length)];
    }

    public Sprite GetMainBase()
    {
        return mainBase;
    }

    public Vector2 GetPositionMainBase()
    {
        return new Vector2(-0.04f, -4.7f);
    }

    public Sprite GetRubble(Vector2 scale)
    {
        return rubble;
    }

    public Sprite GetSprite(Vector2 scale)
    {

        if (scale.x > 2.5)
        {
            // InitBuild starts the counter at 1, so the second call resets it to 0. From then on
            // every third call returns baseParts[0] or [1] without touching isSpace.
            basePartIndex += 1;
            if (basePartIndex > 2)
            {
                basePartIndex = 0;
                return baseParts[Random.Range(0, 2)];
            }

            isSpace = !isSpace;

            int index = Random.Range(2, 5);



            // Indices 2, 3 and 4 set the white, double and green window flags. The flag from the
            // last window floor removes its index from the choice; for example, after 3 the pick
            // is 2 or 4.
            if (!isSpace)
            {
                if (isBasicWhiteWindow)
                {
                    int[] intereractions = { 3, 4 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isBasicWhiteWindow = false;
                }
                if (isBasicDoubleWindow)
                {
                    int[] intereractions = { 2, 4 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isBasicDoubleWindow = false;
                }
                if (isBasicGreenWindow)
                {
                    int[] intereractions = { 2, 3 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isBasicGreenWindow = false;
                }
            }

            // Consumed by the next call that reaches this point, even when that call then returns
            // the filler part.
            if (isCombo)
            {
                index = 1;
                isCombo = false;
            }


            if (!isSpace && index == 2)
            {
                isBasicWhiteWindow = true;
            }

            if (!isSpace && index == 3)
            {
                isBasicDoubleWindow = true;
            }

            if (!isSpace && index == 4)
            {
                isBasicGreenWindow = true;
            }

            if (isSpace)
            {
                return baseParts[0];
            }

            else {

                // The window flags are set from index even when a narrower scale returns a part
                // from index 5 or 8 upward instead.
                if (scale.x > 4.05)
                {
                    return baseParts[index];
                }
                else if (scale.x > 2.8)
                {
                    return baseParts[Random.Range(5, baseParts.Length)];
                }
                else
                {
                    return baseParts[Random.Range(8, baseParts.Length)];
                }
            }


        }

        else
        {
            int index = Random.Range(0, upParts.Length);
            if (scale.x > 1.2)
            {
                int tryCount = 0;
                // The loop ends once index has differed from previousPart for three checks in a
                // row. Since index changes only on a repeat, this rerolls until it differs.
                // Between 1.2 and 1.5, rerolls skip upParts[0].
                while (tryCount <= 2)
                {
                    if (index == previousPart)
                    {
                        if (scale.x > 1.5)
                        {
                            index = Random.Range(0, upParts.Length);
                        }
                        else
                        {
                            index = Random.Range(1, upParts.Length);
                        }
                        tryCount = 0;
                    }
                    else
                    {
                        tryCount++;
                    }
                }
                previousPart = index;
            }
            else
            {
                // Up to 1.2 only upper parts 1 or 2 are used, and previousPart keeps its value.
                index = Random.Range(1, 3);
            }
            return upParts[index];
        }
    }

    public Sprite GetSpriteCombo(Vector2 scale, int index)
    {
        // Set even when the combo sprite is returned directly.
        isCombo = true;
        if (scale.x > 3.85)
        {
            return comboParts[index];
        }
        return GetSprite(scale);
    }

    public Sprite GetSpriteSpawn(Vector2 scale)
    {
        return baseParts[0];
    }

    public Sprite GetTop()
    {
        return top;
    }

    public float GetTopOffestY()
    {
        return 0.34f;
    }

    public void InitBuild()
    {
        basePartIndex = 1;
        isSpace = true;
        isCombo = false;
        isBasicWhiteWindow = false;
        isBasicGreenWindow = false;
        isBasicDoubleWindow = false;
        previousPart = 0;
    }
}
