/*
 * Supplies sprites and layout constants for the Oravsky_Hrad building. Above 2.5, GetSprite
 * returns one of the first two base parts on every fourth call after InitBuild. Otherwise it
 * returns a random base part, limited to a fixed index list up to 3.85. Up to 2.5 it returns any
 * upper part. Rubble, spawn and combo sprites depend only on scale thresholds.
 */
using UnityEngine;

public class Oravsky_Hrad : MonoBehaviour, IBuildingSprites
{
    public static Oravsky_Hrad Instance { get; set; }

    public Sprite top;
    public Sprite mainBase;
    public Sprite[] rubble;
    public Sprite[] baseParts;
    public Sprite[] upParts;
    public Sprite[] comboParts;
    public Sprite flag;

    int basePartIndex;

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
        return new Vector2(12.9f, 10.33f);
    }

    public int GetFirstPartOffest()
    {
        return 1;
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
        return new Vector2(1.145f, -3.58f);
    }

    public Sprite GetRubble(Vector2 scale)
    {
        if (scale.x > 3.85)
        {
            return rubble[0];
        }
        else
        {
            return rubble[1];
        }
    }

    public Sprite GetSprite(Vector2 scale)
    {
        if (scale.x > 2.5)
        {
            basePartIndex += 1;
            // The counter runs 1, 2, 3 and reaches 4 on the fourth call, which resets it and
            // returns baseParts[0] or [1].
            if (basePartIndex > 3)
            {
                basePartIndex = 0;
                return baseParts[Random.Range(0, 2)];
            }

            // At this scale, indices 9, 10 and anything above 13 are left out.
            int[] intereractions = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 11, 12, 13 };
            if (scale.x > 3.85)
            {
                return baseParts[Random.Range(0, baseParts.Length)];
            }
            else
            {
                return baseParts[intereractions[Random.Range(0, intereractions.Length)]];
            }
        }

        else
        {
            return upParts[Random.Range(0, upParts.Length)];
        }
    }

    public Sprite GetSpriteCombo(Vector2 scale, int index)
    {
        // The threshold here is 3.6, lower than the 3.85 used for rubble.
        if (scale.x > 3.6)
        {
            return comboParts[index];
        }
        return GetSprite(scale);
    }

    public Sprite GetSpriteSpawn(Vector2 scale)
    {
        if (scale.x > 2.5)
        {
            return baseParts[0];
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
        return -1.27f;
    }

    public void InitBuild()
    {
        basePartIndex = 0;
    }

}
