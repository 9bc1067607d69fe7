using UnityEngine;

/// <summary>
/// Sprites and placement of one landmark; Building draws every part through it.
/// </summary>
public interface IBuildingSprites
{
    float GetCameraOffestY();
    Vector2 GetDrawSizeMainBase();
    int GetFirstPartOffest();
    Sprite GetFlag();
    Sprite GetMainBase();
    Vector2 GetPositionMainBase();
    Sprite GetRubble(Vector2 scale);
    Sprite GetSprite(Vector2 scale);
    Sprite GetSpriteCombo(Vector2 scale, int index);
    Sprite GetSpriteSpawn(Vector2 scale);
    Sprite GetTop();
    float GetTopOffestY();
    void InitBuild();
}
