/*
 * Supplies sprites and layout constants for the Presov building. Above 2.5, GetSprite counts calls
 * and on every fifth one flips between two sets of base parts. It returns baseParts[3] when
 * entering the upper set (6 and up) and baseParts[9] when leaving it. Within each set, flags
 * remember a clock, double window, simple window or brick window chosen earlier and narrow the
 * next choice so it is not repeated. Up to 2.5 it returns upper parts, from a fixed list at 0.5 or
 * below.
 */
using UnityEngine;

public class Presov : MonoBehaviour, IBuildingSprites
{
    public static Presov Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite rubble;
    public Sprite[] baseParts;
    public Sprite[] upParts;
    public Sprite[] comboParts;
    public Sprite[] flags;

    int basePartIndex;
    int switchBasePartIndex;

    bool isSwitchParts;

    bool isClocks;
    bool isDoubleWindows;
    bool isSimpleWindow;
    bool isBricketWindows;

    //Instance
    void Awake()
    {
        Instance = this;
    }

    public float GetCameraOffestY()
    {
        return 1f;
    }

    public Vector2 GetDrawSizeMainBase()
    {
        return new Vector2(5.54f, 13.04f);
    }

    public int GetFirstPartOffest()
    {
        return 4;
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
        return new Vector2(-0.26f, -3);
    }

    public Sprite GetRubble(Vector2 scale)
    {
        return rubble;
    }

    public Sprite GetSprite(Vector2 scale)
    {

        if (scale.x > 2.5)
        {
            basePartIndex += 1;
            // The fifth call after InitBuild, and every fifth after that, returns the transition
            // sprite and skips the window logic.
            if(basePartIndex > 4)
            {
                basePartIndex = 0;
                isSwitchParts = !isSwitchParts;
                if (isSwitchParts)
                {
                    return baseParts[3];
                }
                else
                {
                    return baseParts[9];
                }
               
            }

            int index = 0;

            if (!isSwitchParts) {

                // Above 3.6 picks 0..4, otherwise 2..4, so indices 0 and 1 come only from scales
                // above 3.6.
                index = scale.x > 3.6f ? Random.Range(0, 5) : Random.Range(2, 5);

                // These checks run in this order and each clears its own flag. The flags survive a
                // stretch in the upper set, because only this branch reads them.
                if (isClocks)
                {
                    int[] intereractions = { 1, 2, 3, 4, 5 };
                    index = scale.x > 3.6f ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(2, 5);
                    isClocks = false;
                }
                if (isDoubleWindows)
                {
                    int[] intereractions = { 0, 2, 3};
                    index = scale.x > 3.6f ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(2, 4);
                    isDoubleWindows = false;
                }

                if (isSimpleWindow)
                {
                    int[] intereractions = { 0, 2, 3 };
                    index = scale.x > 3.6f ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(2, 4);
                    isSimpleWindow = false;
                }

            }
            else
            {
                index = Random.Range(6, baseParts.Length);
                if (isBricketWindows)
                {
                    int[] intereractions = { 6, 7, 9 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isBricketWindows = false;
                }
                
            }

            if (index == 0)
            {
                isClocks = true;
            }

            if (index == 1)
            {
                isDoubleWindows = true;
            }

            // Between 2.5 and 2.75, index 4 becomes 5 and sets the simple-window flag. For
            // example, scale.x 2.6 rolling 4 returns baseParts[5], and the next lower-set call
            // picks 2 or 3.
            if (index == 4 || index == 5)
            {
                if(scale.x < 2.75)
                {
                    index = 5;
                    isSimpleWindow = true;
                }
            }

            // Index 8 needs 2.75 or more; below that it becomes 6 with no flag.
            if (index == 8)
            {
                if (scale.x >= 2.75)
                {
                    isBricketWindows = true;
                }
                else
                {
                    index = 6;
                }
            }

            return baseParts[index];
        }

        else
        {
            // At 0.5 or below only upper parts 1, 3, 4, 6 and 7 are used.
            if (scale.x > 0.5)
            {
                return upParts[Random.Range(0, upParts.Length)];
            }
            else
            {
                int[] intereractions = { 1, 3, 4, 6, 7 };
                return upParts[intereractions[Random.Range(0, intereractions.Length)]];
            }
            
        }
    }

    public Sprite GetSpriteCombo(Vector2 scale, int index)
    {
        if (scale.x > 3.85)
        {
            return comboParts[index];
        }
        return GetSprite(scale);
    }

    public Sprite GetSpriteSpawn(Vector2 scale)
    {
        // Spawns use fixed sprites: baseParts[2] above 2.5, otherwise upParts[7].
        if (scale.x > 2.5)
        {
            return baseParts[2];
        }
        else
        {
            return upParts[7];
        }
    }

    public Sprite GetTop()
    {
        return top;
    }
    public float GetTopOffestY()
    {
        return 0.32f;
    }

    public void InitBuild()
    {
        basePartIndex = 0;
        switchBasePartIndex = 0;
        isSwitchParts = false;
        isClocks = false;
        isDoubleWindows = false;
        isSimpleWindow = false;
        isBricketWindows = false;
    }
}
