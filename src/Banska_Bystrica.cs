using UnityEngine;

public class Banska_Bystrica : MonoBehaviour, IBuildingSprites {
	// ASSETS
	public Sprite top; // The top of the tower.
	public Sprite mainBase; // As it would look like the building.
	public Sprite[] rubble;
	public Sprite[] baseParts; // Main the building parts.
	public Sprite[] upParts; // Upper building parts.
	public Sprite[] comboParts; // When user hit 4 parts in row.
	public Sprite[] flags; // Slave flag the building part.

	// INT
	private int basePartIndex; // So that balance has a portion of the base and the bell tower, window and background parts.

	// BOOL
	private bool isEnvironment; // The environment, it means the first block is in again.
	private bool isWindow; // It is the last part of the building in this part, we came across a window.
	private bool isUpClock; // Since it is the last part of the building clock.
	private bool isUpWindow; // Since it is the last part of the window.
	private bool isUpTraim; // If the last part was the area of protection.

	// SINGLETON INSTANCE
	public static Banska_Bystrica Instance { get; set; }

	private void Awake() {
		Instance = this;
	}

	public float GetCameraOffestY() {
		return 0.0f;
	}

	public Vector2 GetDrawSizeMainBase() {
		return new Vector2 (5.2f, 8.57f);
	}

	public int GetFirstPartOffest() {
		return 2;
	}

	public Sprite GetFlag() {
		return flags[Random.Range(0, flags.Length)];
	}

	public Sprite GetMainBase() {
		return mainBase;
	}

	public Vector2 GetPositionMainBase() {
		return new Vector2 (-0.03f, -2.77f);
	}

	public Sprite GetRubble(Vector2 scale) {
		if (scale.x > 2.5)
			return rubble [0];
		return rubble [1];
	}

	public Sprite GetSprite(Vector2 scale) {
		// Widths above 2.5 use base sprites and narrower ones use upper sprites.
		if (scale.x > 2.5) {
			basePartIndex++;
			// Every sixth wide part forces the last base sprite, and then the cycle restarts.
			if (basePartIndex > 5) {
				basePartIndex = 0;
				return baseParts [baseParts.Length - 1];
			} else {
				int index = Random.Range (0, baseParts.Length);
				if (isWindow) {
					// Both sides have a window, because of the protection
					// we can not be repeated in this row.
					int[] baseIndex = {0, 1, 2, 7, 8};
					index = baseIndex [Random.Range (0, baseIndex.Length)];
					isWindow = false;
				}
				// Indices 3 to 6 count as window pieces; the next wide part is then picked from
				// indices 0, 1, 2, 7 or 8.
				if (index >= 3 && index <= 6)
					isWindow = true;
				return baseParts [index];
			}
		} else {
			int[] upIndex = {0, 4, 1};
			// Parts 1.75 wide or less draw only from upper sprites 0, 4 or 1.
			int index = scale.x > 1.75 ? Random.Range (0, upParts.Length) : upIndex [Random.Range (0, upIndex.Length)];
			if (isUpClock) {
				// After a clock piece, the last upper sprite is excluded.
				index = Random.Range (0, upParts.Length - 1);
				isUpClock = false;
			}
			if (isUpTraim) {
				int[] upPartIndex = {0, 2, 3, 4, 5};
				index = scale.x > 1.75 ? upPartIndex [Random.Range (0, upPartIndex.Length)] : upIndex [Random.Range (0, upIndex.Length - 1)];
				isUpTraim = false;
			}
			if (isUpWindow) {
				int[] upPartWindowIndex = {0, 1, 4, 5};
				index = scale.x > 1.75 ? upPartWindowIndex [Random.Range (0, upPartWindowIndex.Length)] : upIndex [Random.Range (0, upIndex.Length)];
				isUpWindow = false;
			}
			if (index == 1)
				isUpTraim = true;
			if (index == 2) {
				// Sprite 2 is kept only for widths above 2.15; otherwise it is replaced by sprite
				// 0.
				if (scale.x > 2.15)
					isUpWindow = true;
				else
					index = 0;
			}
			if (index == 3)
				isUpWindow = true;
			if (index == 5)
				isUpClock = true;
			return upParts [index];
		}
	}

	public Sprite GetSpriteCombo(Vector2 scale, int index) {
		// Combo sprites apply only above 3.2; narrower combos fall back to the normal sprite
		// sequence.
		if (scale.x > 3.2)
			return comboParts [index];
		return GetSprite (scale);
	}

	public Sprite GetSpriteSpawn(Vector2 scale) {
		if (scale.x > 2.5) {
			// Only the first wide spawn after InitBuild shows a base sprite; every later spawn
			// shows rubble.
			if (isEnvironment) {
				isEnvironment = false;
				return baseParts [0];
			}
			return rubble [0];
		}
		return rubble [1];
	}

	public Sprite GetTop() {
		return top;
	}

	public float GetTopOffestY() {
		return 0.05f;
	}

	public void InitBuild() {
		basePartIndex = 0;
		isEnvironment = true;
		isWindow = false;
		isUpClock = false;
		isUpWindow = false;
		isUpTraim = false;
	}
}
