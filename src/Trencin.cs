/*
 * Supplies sprites and layout constants for the Trencin building. GetSpriteSpawn counts spawns
 * above 2.5 and, after a random number of them, flips isSwitchParts. GetSprite reads that flag to
 * choose between the lower base parts (0..6) and the upper ones (7 and up). In each range, a flag
 * from an earlier call rules out a matching part on the next one. Up to 2.5, GetSprite picks upper
 * parts with the same kind of follow-up rule for index 1.
 */
using UnityEngine;

public class Trencin : MonoBehaviour, IBuildingSprites
{
    public static Trencin Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite[] rubble;
    public Sprite[] baseParts;
    public Sprite[] upParts;
    public Sprite[] comboParts;
    public Sprite[] flags;

    int switchBasePartIndex;
    int maxParts;
    bool isSwitchParts;
    bool isBigWindow;
    bool isSmallWindow;
    bool isUpDoors;
    bool isEasyCircles;
    bool isHardCircles;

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
        return new Vector2(12.89f, 7.18f);
    }

    public int GetFirstPartOffest()
    {
        return -2;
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
        return new Vector2(0.89f, -6.08f);
    }

    public Sprite GetRubble(Vector2 scale)
    {
        if (scale.x > 2.5)
        {
            return rubble[0];
        }else
        {
            return rubble[1];
        }
    }

    public Sprite GetSprite(Vector2 scale)
    {
        if (scale.x > 2.5)
        {
            int index = 0;
            if (!isSwitchParts)
            {
                // Index 3 or 5 sets the small-window flag, and 4 or 6 sets the big-window flag;
                // each flag excludes its own pair on the next call, and index 2 excludes 2. Up to
                // 3.0 these collapse to 5 and 6; for example, scale.x 2.8 rolling 3 returns
                // baseParts[5].
                index = Random.Range(0, 7);
                if (isSmallWindow)
                {
                    int[] intereractions = { 0, 1, 2, 4, 6 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isSmallWindow = false;
                }
                if (isBigWindow)
                {
                    int[] intereractions = { 0, 1, 2, 3, 5 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isBigWindow = false;
                }

                // Each lower-range call clears every flag it reads and sets at most one, so only
                // one of these lists applies.
                if (isEasyCircles)
                {
                    int[] intereractions = { 0, 1, 3, 4, 5, 6 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isEasyCircles = false;
                }

                if (index == 3 || index == 5)
                {
                    if(scale.x <= 3)
                    {
                        index = 5;
                    }
                    isSmallWindow = true;
                }

                if (index == 4 || index == 6)
                {
                    if (scale.x <= 3)
                    {
                        index = 6;
                    }
                    isBigWindow = true;
                }

                if (index == 2)
                {
                    isEasyCircles = true;
                }
            }
            else if(isSwitchParts)
            {
                // Index 9 sets the hard-circles flag, so the next upper-range pick is 7, 8 or 10.
                index = Random.Range(7, baseParts.Length);
                if (isHardCircles)
                {
                    int[] intereractions = { 7, 8, 10 };
                    index = intereractions[Random.Range(0, intereractions.Length)];
                    isHardCircles = false;
                }

                if (index == 9)
                {
                    isHardCircles = true;
                }

            }

            return baseParts[index];
        }
        else
        {
            int index = Random.Range(0, upParts.Length);

            if (isUpDoors)
            {
                int[] intereractions = { 0, 2, 3, 4 };
                index = intereractions[Random.Range(0, intereractions.Length)];
                isUpDoors = false;
            }

            // Below 1 only upper parts 0 or 4 are used, overriding the door rule. Index 1 sets the
            // door flag so the next pick avoids it.
            if(scale.x < 1)
            {
                int[] intereractions = { 0, 4 };
                index = intereractions[Random.Range(0, intereractions.Length)];
            }

            if(index == 1)
            {
                isUpDoors = true;
            }

            return upParts[index];
        }
    }

    //Trencin-combo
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
        if (scale.x > 2.5)
        {
            switchBasePartIndex += 1;

            // For example, with maxParts 3, the first three wide spawns after InitBuild return
            // rubble[0]. The fourth flips the set and already returns baseParts[10]. An upper
            // stretch then lasts 2 or 3 spawns, and a later lower one lasts 4 to 7, because each
            // flipping spawn counts toward the new set.
            if (switchBasePartIndex > maxParts)
            {
                isSwitchParts = !isSwitchParts;
                switchBasePartIndex = 0;
                maxParts = isSwitchParts? Random.Range(1, 3) : Random.Range(3, 7);

            }
            
            return !isSwitchParts ? rubble[0] : baseParts[10];
        }
        else
        {
            return upParts[0];
        }
    }

    public Sprite GetTop()
    {
        return top;
    }

    public float GetTopOffestY()
    {
        return -0.85f;
    }

    public void InitBuild()
    {
        switchBasePartIndex = 0;
        maxParts = Random.Range(3, 7);
        isSwitchParts = false;
        isBigWindow = false;
        isSmallWindow = false;
        isUpDoors = false;
        isEasyCircles = false;
        isHardCircles = false;
    }
}
