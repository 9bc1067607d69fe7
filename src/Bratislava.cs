/*
 * Supplies Bratislava's sprites and layout numbers to Building through IBuildingSprites, choosing
 * sprites by a part's width in four bands: above 3.75, above 2.5, above 1.25, and the rest. The
 * isTop flag is shared by the two widest bands and carries over between GetSprite calls. InitBuild
 * clears it when Building loads assets.
 */
using UnityEngine;

public class Bratislava : MonoBehaviour, IBuildingSprites {
	public Sprite top;
	public Sprite mainBase;
	public Sprite[] rubble;
	public Sprite[] baseParts;
	public Sprite[] secondBaseParts;
	public Sprite[] upParts;
	public Sprite[] towerParts;
	public Sprite[] comboParts;
	public Sprite[] flags;

	// BOOL
	private bool isTop;

	// SINGLETON INSTANCE
	public static Bratislava Instance { get; set; }

	private void Awake() {
		Instance = this;
	}

	public float GetCameraOffestY() {
		return 0.0f;
	}

	public Vector2 GetDrawSizeMainBase() {
		return new Vector2 (7.3f, 8.24f);
	}

	public int GetFirstPartOffest() {
		// Building puts the first two parts at y = -3 and starts the part count at 1 + (-3) = -2.
		return -3;
	}

	public Sprite GetFlag() {
		return flags[Random.Range(0, flags.Length)];
	}

	public Sprite GetMainBase() {
		return mainBase;
	}

	public Vector2 GetPositionMainBase() {
		return new Vector2 (0.0f, -4.92f);
	}

	public Sprite GetRubble(Vector2 scale) {
		if (scale.x > 3.75)
			return rubble [0];
		else if (scale.x > 2.5)
			return rubble [1];
		else if (scale.x > 1.25)
			return rubble [2];
		return rubble [3];
	}

	public Sprite GetSprite(Vector2 scale) {
		if (scale.x > 3.75) {
			int index = 0;
			// After a part at index 3 or higher, the next wide part is drawn only from the first
			// three.
			if (!isTop)
				index = Random.Range (0, baseParts.Length);
			else {
				index = Random.Range (0, 3);
				isTop = false;
			}
			if (index > 2)
				isTop = true;
			return baseParts [index];
		} else if (scale.x > 2.5) {
			int index = 0;
			if (!isTop)
				index = Random.Range (0, secondBaseParts.Length);
			else {
				// Random.Range excludes its upper bound, so this picks index 0 or 1.
				index = Random.Range (0, 2);
				isTop = false;
			}
			if (index > 2)
				isTop = true;
			return secondBaseParts [index];
		} else if (scale.x > 1.25)
			return upParts [Random.Range (0, upParts.Length)];
		return towerParts [Random.Range (0, towerParts.Length)];
	}

	public Sprite GetSpriteCombo(Vector2 scale, int index) {
		// Combo sprites replace only parts between 1.25 and 2.5 wide. Building passes combo
		// indexes 0 to 3.
		if (scale.x > 1.25 && scale.x < 2.5)
			return comboParts [index];
		else
			return GetSprite (scale);
	}

	public Sprite GetSpriteSpawn(Vector2 scale) {
		if (scale.x > 3.75)
			return baseParts [0];
		else if (scale.x > 2.5)
			return secondBaseParts [0];
		else if (scale.x > 1.25)
			return upParts [0];
		return towerParts [0];
	}

	public Sprite GetTop() {
		return top;
	}

	public float GetTopOffestY() {
		return -0.49f;
	}

	public void InitBuild() {
		isTop = false;
	}
}
