/*
 * Supplies sprites and layout constants for the Trnava building. Above 2.5, GetSprite returns one
 * of the first two base parts on every fourth call after InitBuild, and otherwise a random base
 * part. Each feature pair (big window 2/3, medium 4/5, small 6/7, clock 8/9, sun clock 10) sets a
 * flag that removes that feature from the next call's choices. Larger variants need a large enough
 * scale.x and otherwise fall back to their partner index. Upper parts follow the same follow-up
 * rule, and the first wide spawn after InitBuild returns baseParts[0] before spawns turn to
 * rubble.
 */
using UnityEngine;

public class Trnava : MonoBehaviour, IBuildingSprites
{
    public static Trnava Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite[] rubble;
    public Sprite[] baseParts;
    public Sprite[] upParts;
    public Sprite[] comboParts;
    public Sprite[] flags;

    int basePartIndex;
    bool isEnvironment;

    bool isBigWindow;
    bool isMediumWindow;
    bool isSmallWindow;
    bool isClock;
    bool isSunClock;
    bool isUpClock;
    bool isUpWindow;
    bool isUpBigClock;

    //Instance
    void Awake()
    {
        Instance = this;
    }

    public Sprite GetRubble(Vector2 scale)
    {
        if (scale.x > 2.5)
        {
            return rubble[0];
        }
        else
        {
            return rubble[1];
        }
    }

    public Sprite GetFlag()
    {
        return flags[Random.Range(0, flags.Length)];
    }

    public Sprite GetMainBase()
    {
        return mainBase;
    }

    public Sprite GetSprite(Vector2 scale)
    {

        if (scale.x > 2.5)
        {
            basePartIndex += 1;
            // The counter goes 1, 2, 3 and resets on the fourth call. The early return leaves any
            // feature flag set for the following call.
            if (basePartIndex > 3)
            {
                basePartIndex = 0;
                return baseParts[Random.Range(0, 2)];
            }

            // Each call sets at most one flag, and the next full call clears the one it reads, so
            // at most one list below applies. Above 3.85 the longer lists are used.
            int index = Random.Range(0, baseParts.Length);

            //SPODNA CAST
            if (isBigWindow)
            {
                int[] intereractionsLarge = { 0, 1, 4, 5, 6, 7, 8, 9, 10 };
                int[] intereractionsNormal = { 0, 1, 5, 7 };

                index = scale.x > 3.85 ? intereractionsLarge[Random.Range(0, intereractionsLarge.Length)] : intereractionsNormal[Random.Range(0, intereractionsNormal.Length)];
                isBigWindow = false;

            }
            else if (isMediumWindow)
            {
                int[] intereractionsLarge = { 0, 1, 2, 3, 6, 7, 8, 9, 10 };
                int[] intereractionsNormal = { 0, 1, 3, 7 };

                index = scale.x > 3.85 ? intereractionsLarge[Random.Range(0, intereractionsLarge.Length)] : intereractionsNormal[Random.Range(0, intereractionsNormal.Length)];
                isMediumWindow = false;

            }
            else if (isSmallWindow)
            {
                int[] intereractionsLarge = { 0, 1, 2, 3, 4, 5, 8, 9, 10 };
                int[] intereractionsNormal = { 0, 1, 3, 5 };

                index = scale.x > 3.85 ? intereractionsLarge[Random.Range(0, intereractionsLarge.Length)] : intereractionsNormal[Random.Range(0, intereractionsNormal.Length)];
                isSmallWindow = false;

            }
            else if (isClock)
            {
                int[] intereractionsLarge = { 0, 1, 2, 3, 4, 5, 6, 7, 10 };
                int[] intereractionsNormal = { 0, 1, 3, 5, 7 };

                index = scale.x > 3.85 ? intereractionsLarge[Random.Range(0, intereractionsLarge.Length)] : intereractionsNormal[Random.Range(0, intereractionsNormal.Length)];
                isClock = false;

            }
            else if (isSunClock)
            {
                int[] intereractionsLarge = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                int[] intereractionsNormal = { 0, 1, 3, 5, 7, 9 };

                index = scale.x > 3.85 ? intereractionsLarge[Random.Range(0, intereractionsLarge.Length)] : intereractionsNormal[Random.Range(0, intereractionsNormal.Length)];
                isSunClock = false;

            }

            // The checks run in ascending order, so a remapped index (2 to 3, 4 to 5, 6 to 7, 8 to
            // 9) still sets its flag in the next check. For example, scale.x 3.0 rolling 2 becomes
            // 3 and sets isBigWindow, so the next call at 3.0 picks from 0, 1, 5 or 7.
            if (index == 2)
            {
                if (scale.x > 3.5)
                {
                    isBigWindow = true;
                }
                else
                {
                    index = 3;
                }
            }

            if (index == 3)
            {
                isBigWindow = true;
            }

            if (index == 4)
            {
                if (scale.x > 3.5)
                {
                    isMediumWindow = true;
                }
                else
                {
                    index = 5;
                }
            }

            if (index == 5)
            {
                isMediumWindow = true;
            }

            if (index == 6)
            {
                if (scale.x > 3.5)
                {
                    isSmallWindow = true;
                }
                else
                {
                    index = 7;
                }

            }

            if (index == 7)
            {
                isSmallWindow = true;
            }

            // The clock needs more than 3.8, and the sun clock needs 4.15 or more. Below 4.15,
            // index 10 becomes 0 and sets no flag.
            if (index == 8)
            {
                if (scale.x > 3.8)
                {
                    isClock = true;
                }
                else
                {
                    index = 9;
                }
            }

            if (index == 9)
            {
                isClock = true;
            }

            if (index == 10)
            {
                if (scale.x >= 4.15)
                {
                    isSunClock = true;
                }
                else
                {
                    index = 0;
                }
            }

            return baseParts[index];
        }


        else
        {

            // Up to 1.25 only upper parts 0..2 are used. Any flag read here is cleared without
            // narrowing the pick, and no flag can be set, since flags come only from 3..6.
            int index = scale.x > 1.25 ? Random.Range(0, upParts.Length) : Random.Range(0, 3);

            // After 3 or 4 the next pick excludes 3 and 4, after 5 it excludes 5, and after 6 it
            // excludes 6. At most one of these flags is set at a time.
            if (isUpWindow)
            {
                int[] intereractions = { 0, 1, 2, 5, 6 };
                index = scale.x > 1.25 ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(0, 3);
                isUpWindow = false;
            }

            if (isUpClock)
            {
                int[] intereractions = { 0, 1, 2, 3, 4, 6 };
                index = scale.x > 1.25 ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(0, 3);
                isUpClock = false;
            }

            if (isUpBigClock)
            {
                int[] intereractions = { 0, 1, 2, 3, 4, 5 };
                index = scale.x > 1.25 ? intereractions[Random.Range(0, intereractions.Length)] : Random.Range(0, 3);
                isUpBigClock = false;
            }

            if (index == 3 || index == 4)
            {
                isUpWindow = true;
            }

            if (index == 5)
            {
                isUpClock = true;
            }

            if (index == 6)
            {
                isUpBigClock = true;
            }

            return upParts[index];
        }
    }

    //Trnava-combo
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
            // InitBuild sets isEnvironment, so only the first wide spawn gets baseParts[0]; narrow
            // spawns leave the flag untouched.
            if (isEnvironment)
            {
                isEnvironment = false;
                return baseParts[0];
            }
            else
            {

                return rubble[0];
            }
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

    public Vector2 GetPositionMainBase()
    {
        return new Vector2(0, -2.09f);
    }

    public Vector2 GetDrawSizeMainBase()
    {
        return new Vector2(5.12f, 7.18f);
    }

    public int GetFirstPartOffest()
    {
        return 2;
    }

    public float GetCameraOffestY()
    {
        return 0f;
    }

    public float GetTopOffestY()
    {
        return 0;
    }

    /// <summary>
    /// Restarts the counter so the first reset lands on the fourth wide GetSprite call, clears
    /// every feature flag, and re-arms the one-time spawn part.
    /// </summary>
    public void InitBuild()
    {
        basePartIndex = 0;

        isEnvironment = true;

        isBigWindow = false;
        isMediumWindow = false;
        isSmallWindow = false;
        isClock = false;
        isSunClock = false;
        isUpBigClock = false;
        isUpClock = false;
        isUpWindow = false;
    }
}
