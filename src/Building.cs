using UnityEngine;

public class Building : MonoBehaviour {

	// INTERFACE BUILDING
	private IBuildingSprites instanceBuild;

	// CONST
	private const float PART_MOVING_SIZE = 2.5f; // The building must move to the left and right in size.
	private const float DEFAULT_PART_SPEED = 2.5f; // Pace by which the building parts move to the left and right.
	private const float BUILDING_MOVING_SIZE = 5.0f; // Building move size.
	private const float ERROR_MARGIN = 0.1f; // Tolerated misalignment of a placed part.

	// ASSETS
	public GameObject mainBase; // Mainly the building looks like this.
	public GameObject top; // The top of the tower.
	public GameObject objectOfRubbles; // The parent are ruined parts of the building.
	private Rubble[] rubbles; // Multiple debris parts of the building.
	public GameObject objectOfFlags; // The parent are slave flags behind the parts of the building.
	private GameObject[] flags; // Are slave flags behind the parts of the building.
	private GameObject[] building; // Are a great part of the building their parts:)
	private Vector2 buildingPartSize; // Representing the size of the building part.
	public GameObject objectEnvironment; // The parent are day dependent environmental objects.
	private GameObject[] environments; // A few days dependent environmental objects.

	// PARTICLE
	public ParticleSystem bricksParticle; // Part system to buildings parts falls.

	// BOOL
	private bool isEnd; // When a player has lost. 
	private bool flipSprite; // Part the building may be displayed to the right or left.
	private bool isFlag; // Represent the status part of the building flag.
	private bool isCut; // When the player has out of the building part.
	private bool isFirstReturnPartClick; // If the player didn't take the first part back.
	private bool isFirstSlowmotionPartClick; // If the player didn't take the slow motion.

	// FLOAT
	private float partTransition;
	private float partSpeed; // Used to slow down part of the building.
	private float timerToEnd; // A pair of seconds a player can watch.

	// INT
	private int buildingPartCount; // How many building parts are on the screen.
	private int buildingPartIndex; // A list will be in charge of building parts.
	private int rubbleIndex; // Servants a list arising from the parts of the building.
	private int flagCount; // Within 3 blocks as if it were once a flag slave.
	private int flagIndex; // List flags slave.
	private int combo; // Counts building parts reconstruction. 

	// VECTOR2
	private Vector2 lastPartPosition; // Provides the last position.
	private Vector2 lastPartSize; // Provides the last size.

	// VECTOR3
	private Vector3 cameraPosition; // Camera's position.

	// SINGLETON INSTANCE
	public static Building Instance { get; set; }

	private void Awake() {
		Instance = this;
	}

	private void Start () {
		Init ();
	}
	
	private void Update () {
		if (!GameController.Instance.GameOver) {
			if (isEnd) {
				if (timerToEnd > 0.0f)
					timerToEnd -= Time.deltaTime;
				else {
					timerToEnd = 0.0f;
					// Physics is switched off on the fallen part so it stays frozen for the
					// game-over screen.
					building [buildingPartIndex].GetComponent<Rigidbody2D> ().simulated = false;
					GameController.Instance.GameOver = true;
				}
			} else {
				MoveBuildingPart ();
				Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, cameraPosition, BUILDING_MOVING_SIZE * Time.deltaTime);
			}

			// Control of power buttons
			if (GameController.Instance.Score > 0 && GamePreferences.Instance.Coins >= GameController.RETURN_PART_COINS_VALUE && isCut && !isFirstReturnPartClick && !top.activeSelf)
				UIController.Instance.ShowGameReturnPartButton (true);
			else
				UIController.Instance.ShowGameReturnPartButton (false);
			
			if (GameController.Instance.Score > 0 && GamePreferences.Instance.Coins >= GameController.SLOWMOTION_PART_COINS_VALUE && !isFirstSlowmotionPartClick && !top.activeSelf)
				UIController.Instance.ShowGameSlowmotionPartButton (true);
			else
				UIController.Instance.ShowGameSlowmotionPartButton (false);

		}
	}

	private void Init() {
		// Collect the building parts
		building = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) 
			building [i] = transform.GetChild (i).gameObject;

		// Add a parent to the list of ruined parts of the building slave
		rubbles = new Rubble[objectOfRubbles.transform.childCount];
		for (int i = 0; i < objectOfRubbles.transform.childCount; i++)
			rubbles [i] = objectOfRubbles.transform.GetChild (i).gameObject.GetComponent<Rubble>();

		// Add the parent slave flags behind the part of the building
		flags = new GameObject[objectOfFlags.transform.childCount];
		for (int i = 0; i < objectOfFlags.transform.childCount; i++)
			flags [i] = objectOfFlags.transform.GetChild (i).gameObject;
		
		// Add the parent slave different environmental objects depending on the time of day
		environments = new GameObject[objectEnvironment.transform.childCount];
		for (int i = 0; i < objectEnvironment.transform.childCount; i++)
			environments [i] = objectEnvironment.transform.GetChild (i).gameObject;

		InitAssets (GamePreferences.Instance.BuildIndex);
		cameraPosition = new Vector3 (0.0f, InstanceBuild.GetCameraOffestY(), -10.0f);
	}

	private void InitAssets(int build) {
		switch(build) {
		case 0:
			InstanceBuild = Trnava.Instance;
			break;
		case 1:
			InstanceBuild = Banska_Bystrica.Instance;
			break;
		case 2:
			InstanceBuild = Bratislava.Instance;
			break;
		case 3:
			InstanceBuild = Trencin.Instance;
			break;
		case 4:
			InstanceBuild = Nitra.Instance;
			break;
		case 5:
			InstanceBuild = Presov.Instance;
			break;
		case 6:
			InstanceBuild = Kosice.Instance;
			break;
		case 7:
			InstanceBuild = Oravsky_Hrad.Instance;
			break;
		}
		InstanceBuild.InitBuild ();

		// Building part
		for (int i = 0; i < transform.childCount; i++)
			building [i].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteSpawn (new Vector2(PART_MOVING_SIZE * 2, 1.0f));

		// Building part rubbles
		for (int i = 0; i < objectOfRubbles.transform.childCount; i++)
			rubbles [i].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetRubble (new Vector2(PART_MOVING_SIZE * 2, 1.0f));

		// Building part a flag
		for (int i = 0; i < objectOfFlags.transform.childCount; i++)
			flags [i].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetFlag ();

		// Environment
		for (int i = 0; i < objectEnvironment.transform.childCount; i++)
			environments [i].SetActive (false);
		// The environment child at the same index as the city index is shown, so there must be at
		// least as many environment children as cities.
		environments [build].SetActive (true);

		// Top of the building
		top.GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetTop ();

		// Base of the building
		mainBase.GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetMainBase ();
		mainBase.GetComponent<SpriteRenderer> ().size = InstanceBuild.GetDrawSizeMainBase ();
		mainBase.transform.position = InstanceBuild.GetPositionMainBase ();
	}

	// Initialize the game
	public void InitGame(bool reward) {
		top.SetActive (false);
		buildingPartSize = new Vector2 (PART_MOVING_SIZE * 2, 1.0f);
		BuildingPartsResetRigidBody2D ();
		InitAssets (GamePreferences.Instance.BuildIndex);

		// Building part
		for (int i = 0; i < transform.childCount; i++) {
			// Slots 0 and 1 start at the city's first-part offset; from slot 2 upward each slot
			// sits one unit above the previous, so slot i rests at height i.
			building [i].transform.position = i > 1 ? new Vector2 (0.0f, i) : new Vector2(0.0f, InstanceBuild.GetFirstPartOffest());
			building [i].GetComponent<Rigidbody2D> ().simulated = false;
			building [i].GetComponent<SpriteRenderer> ().sortingOrder = 7;
			building [i].GetComponent<SpriteRenderer> ().size = buildingPartSize;
			building [i].GetComponent<Animator> ().Rebind ();

			if (!reward)
				building [i].SetActive (i > 1 ? false : true);
			else {
				building [i].SetActive (true);
				if (i >= 12 && i < 16)
					building[i].GetComponent<SpriteRenderer> ().flipX = false;
				building [i].GetComponent<SpriteRenderer> ().sprite = i >= 12 && i < 16 ? InstanceBuild.GetSpriteCombo (new Vector2 (PART_MOVING_SIZE * 2, 1.0f), i - 12) : InstanceBuild.GetSprite(new Vector2(PART_MOVING_SIZE * 2, 1.0f));
				GameController.Instance.Score++;
				if (i == transform.childCount - 1)
					building [i].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteSpawn (new Vector2(PART_MOVING_SIZE * 2, 1.0f));
			}
		}

		// Slave flag
		for (int i = 0; i < objectOfFlags.transform.childCount; i++) {
			flags [i].GetComponent<SpriteRenderer> ().enabled = false;
			flags [i].GetComponent<SpriteRenderer> ().sortingOrder = 6;
		}

		// The count doubles as the moving part's y coordinate. With an offset of 2 a fresh game
		// starts at 3, and with -3 it starts at -2, so the first swing lines up with the city's
		// base.
		buildingPartCount = !reward ? 1 + InstanceBuild.GetFirstPartOffest() : transform.childCount - 1;
		buildingPartIndex = !reward ? 1 : transform.childCount - 1;
		cameraPosition = !reward ? new Vector3(0.0f, InstanceBuild.GetCameraOffestY(), -10.0f) : new Vector3 (0.0f, buildingPartCount, -10.0f);
		// Index is 1 or childCount-1 here, so index-1 is never negative.
		lastPartPosition = building [buildingPartIndex - 1].transform.localPosition;
		lastPartSize = building [buildingPartIndex - 1].GetComponent<SpriteRenderer>().size;

		partTransition = 0.0f;
		partSpeed = DEFAULT_PART_SPEED;
		rubbleIndex = 0;
		flagCount = 0;
		flagIndex = 0;
		combo = 0;
		timerToEnd = 2.0f;
		flipSprite = false;
		isEnd = false;
		isFlag = false;
		isCut = false;
		isFirstReturnPartClick = false;
		isFirstSlowmotionPartClick = false;
	}

	public void ContinueGame() {
		BuildingPartsResetRigidBody2D ();
		top.SetActive (false);

		// Continuing gives a half-width part (2.5 instead of 5), so the resumed tower is narrower.
		buildingPartSize = new Vector2 (PART_MOVING_SIZE, 1.0f);
		// The part left under the top is dropped just below it, offset by the city's top offset,
		// so the tower resumes from where the top was placed.
		building [buildingPartIndex].transform.localPosition = new Vector2 (top.transform.position.x, top.transform.position.y - 1.0f - InstanceBuild.GetTopOffestY());
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().size = buildingPartSize;
		building [buildingPartIndex].GetComponent<Animator> ().Rebind ();

		buildingPartIndex++;
		// The children are used as a ring buffer; once the last child is used, the oldest one is
		// recycled.
		if (buildingPartIndex > transform.childCount - 1)
			buildingPartIndex = 0;
		if (!building [buildingPartIndex].activeSelf)
			building [buildingPartIndex].SetActive (true);
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().size = buildingPartSize;
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteSpawn (buildingPartSize);

		// Part of the counter for the building of 3 blocks
		buildingPartCount++;

		// Initial parameters required for the game
		isEnd = false;
		isCut = false;
		isFirstReturnPartClick = false;
		isFirstSlowmotionPartClick = false;
		combo = 0;
	}

	// OnClick
	public void OnClickBuildPart() {
		if (PlaceBuildingPart ()) {
			SpawnBuildingPart ();
			Clouds.Instance.UpdateClouds ();
			UIController.Instance.UpdateEgoText ();
			buildingPartCount++;
		} else
			EndGame ();
	}
	public void OnClickReturnPart() {
		GameController.Instance.Score--;
		UIController.Instance.UpdateScore();

		if (building [buildingPartIndex].activeSelf)
			building [buildingPartIndex].SetActive (false);
		buildingPartSize = lastPartSize;

		buildingPartCount--;
		buildingPartIndex--;
		if (buildingPartIndex < 0)
			buildingPartIndex = transform.childCount - 1;
		// When the index wraps back to 0, the previous part is the last child, not index -1.
		lastPartPosition = building [(buildingPartIndex == 0 ? transform.childCount : buildingPartIndex) - 1].transform.localPosition;
		// The camera only follows after the fourth storey; below that it keeps its start height.
		if (buildingPartCount > 3)
			cameraPosition = new Vector3 (0.0f, buildingPartCount, -10.0f);
		building [buildingPartIndex].transform.localPosition = new Vector2 (0.0f, buildingPartCount);
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().size = new Vector2(buildingPartSize.x, buildingPartSize.y);
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteSpawn (buildingPartSize);

		flagCount--;

		// isFlag is true only if the undone placement put up a flag, so only then is that flag
		// withdrawn, stepping back through the ring, and the counter goes back to 2.
		if (isFlag) {
			flagCount = 2;
			flagIndex--;
			if (flagIndex < 0)
				flagIndex = objectOfFlags.transform.childCount - 1;	
			flags [flagIndex].GetComponent<SpriteRenderer> ().enabled = false;
		}

		UIController.Instance.ShowGameReturnPartButton (false);
		isCut = false;
		isFirstReturnPartClick = true;
	}

	public void OnClickSlowmotionPart() {
		partSpeed = DEFAULT_PART_SPEED * 0.5f;
		UIController.Instance.ShowGameReturnPartButton (false);
		UIController.Instance.ShowGameSlowmotionPartButton (false);
		isCut = false;
		isFirstReturnPartClick = true;
		isFirstSlowmotionPartClick = true;
	}
	// BUILDING
	private void MoveBuildingPart() {
		// The part of the building more left and right are
		partTransition += Time.deltaTime * partSpeed;
		building [buildingPartIndex].transform.localPosition = new Vector2 (Mathf.Sin (partTransition) * PART_MOVING_SIZE, buildingPartCount);
	}

	private void SpawnBuildingPart() {
		lastPartPosition = building [buildingPartIndex].transform.localPosition;
		buildingPartIndex++;
		if (buildingPartIndex > transform.childCount - 1)
			buildingPartIndex = 0;
		if (!building [buildingPartIndex].activeSelf)
			building [buildingPartIndex].SetActive (true);
		if (buildingPartCount > 3)
			cameraPosition = new Vector3 (0.0f, buildingPartCount, -10.0f);
		Vector2 buildImagetSize = new Vector2 (buildingPartSize.x, buildingPartSize.y);
		building [buildingPartIndex].transform.localPosition = new Vector2 (0.0f, buildingPartCount);
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().size = buildImagetSize;
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteSpawn (buildImagetSize);
		building [buildingPartIndex].GetComponent<SpriteRenderer> ().flipX = flipSprite;
		// Alternate spawned parts are mirrored to vary the look; combo storeys always force flipX
		// off.
		flipSprite = !flipSprite;
		partSpeed = DEFAULT_PART_SPEED;
	}

	private bool PlaceBuildingPart() {
		Transform t = building [buildingPartIndex].transform;
		SpriteRenderer s = building [buildingPartIndex].GetComponent<SpriteRenderer> ();

		// Logical challenge
		lastPartSize = buildingPartSize;
		// Positive deltaX means the part landed left of the one below. Only the size of the offset
		// is cut away.
		float deltaX = lastPartPosition.x - t.position.x;
		if (Mathf.Abs (deltaX) > ERROR_MARGIN) {
			// Failed to build brick
			isCut = true;
			combo = 0;

			// Cutting building part
			buildingPartSize.x -= Mathf.Abs (deltaX);
			// A part trimmed to 0.2 or less ends the game. For example, width 1.0 with a 0.85 miss
			// leaves 0.15, which fails.
			if (buildingPartSize.x <= 0.2f)
				return false;
			
			// Coin reward grows by one every 10 points. Score 25 gives 3 coins for a cut, 6 for a
			// clean drop, and 12 for a combo.
			int partCoins = GameController.Instance.Score / 10 + 1;
			GamePreferences.Instance.Coins += partCoins;
			UIController.Instance.UpdateCoinUpText (partCoins);
			Music.Instance.PlaySound (Random.Range(10, 14));
			GameController.Instance.Score++;
			// The rubble uses the untrimmed position and size because s.size is only changed after
			// this call.
			CreateRubble (new Vector2(t.position.x, t.position.y), s.size);
			// The trimmed part is re-centred to halfway between its old x and the x of the part
			// below. For example, below at 1.0 and dropped at 2.0 gives a new x of 1.5.
			float middle = lastPartPosition.x + t.localPosition.x / 2;
			s.size = new Vector2 (buildingPartSize.x, buildingPartSize.y);
			t.localPosition = new Vector2 (middle - lastPartPosition.x / 2, buildingPartCount);
			building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSprite (buildingPartSize);

			CreateFlagBehavior (t.position, s.size);
			PlayBricksParticles (building [buildingPartIndex].transform.localPosition, s.size);
		} else {
			building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSprite(buildingPartSize);
			// Build a block
			isCut = false;
			combo++;
			// Four clean drops in a row stack four extra combo storeys above the current part,
			// each at the same x, then the streak restarts.
			if (combo >= 4) {
				for (int i = 0; i < 4; i++) {
					GameController.Instance.Score++;
					buildingPartIndex++;
					if (buildingPartIndex > transform.childCount - 1)
						buildingPartIndex = 0;
					if (!building [buildingPartIndex].activeSelf)
						building [buildingPartIndex].SetActive (true);
					// Extra storeys are placed at the current count height, and the count then
					// rises. Afterwards the dropped part itself is moved to the new top height at
					// 412.
					building [buildingPartIndex].transform.localPosition = new Vector2 (lastPartPosition.x, buildingPartCount);
					building [buildingPartIndex].GetComponent<SpriteRenderer> ().size = buildingPartSize;
					building [buildingPartIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetSpriteCombo(buildingPartSize, i);
					building [buildingPartIndex].GetComponent<SpriteRenderer> ().flipX = false;

					// Part of the counter for the building of 3 blocks
					buildingPartCount++;

					PlayBricksParticles (building [buildingPartIndex].transform.localPosition, s.size);
					CreateFlagBehavior (building [buildingPartIndex].transform.localPosition, buildingPartSize);
				}
				Music.Instance.PlaySound (1);

				int partCoins = (GameController.Instance.Score / 10 + 1) * 4;
				GamePreferences.Instance.Coins += partCoins;
				UIController.Instance.UpdateCoinUpText (partCoins);
				combo = 0;
			} else {
				int partCoins = (GameController.Instance.Score / 10 + 1) * 2;
				GamePreferences.Instance.Coins += partCoins;
				UIController.Instance.UpdateCoinUpText (partCoins);
				PlayBricksParticles (building [buildingPartIndex].transform.localPosition, s.size);
			}
			
			Music.Instance.PlaySound (Random.Range(10, 14));

			// Update part size
			GameController.Instance.Score++;
			t.localPosition = new Vector2 (lastPartPosition.x, buildingPartCount);
			CreateFlagBehavior (t.localPosition, s.size);
		}

		// A slow-motion purchase lasts for one placement; after that the undo and slow-motion
		// offers become available again.
		if (isFirstSlowmotionPartClick) {
			isFirstSlowmotionPartClick = false;
			isFirstReturnPartClick = false;
		}

		// An undo also blocks a further undo only until the next successful placement.
		if (isFirstReturnPartClick) {
			isCut = false;
			isFirstReturnPartClick = false;
		}

		return true;
	}

	private void CreateRubble (Vector2 pos, Vector2 scale) {
		rubbles[rubbleIndex].ShowRabbleOnPosition(pos, scale);
		rubbles [rubbleIndex].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetRubble (scale);
		rubbleIndex++;
		if (rubbleIndex > objectOfRubbles.transform.childCount - 1)
			rubbleIndex = 0;
	}

	private void CreateFlags(int index, Vector2 pos, Vector2 scale) {
		// Flags alternate sides: even slots hang half a unit to the left, odd slots half a unit to
		// the right.
		if (index % 2 == 0)
			flags [index].transform.position = new Vector2 (pos.x - 0.5f, pos.y);
		else
			flags [index].transform.position = new Vector2 (pos.x + 0.5f, pos.y);
		
		flags [index].GetComponent<SpriteRenderer> ().sprite = InstanceBuild.GetFlag ();
		flags [index].GetComponent<SpriteRenderer> ().size = new Vector2 (scale.x + 1.0f, scale.y);
		if (!flags [index].GetComponent<SpriteRenderer> ().enabled)
			flags [index].GetComponent<SpriteRenderer> ().enabled = true;
	}

	private void CreateFlagBehavior(Vector2 pos, Vector2 scale) {
		flagCount++;
		// Every third placement raises a flag. isFlag records whether this call did so, which is
		// what undo relies on.
		if (flagCount >= 3) {
			isFlag = true;
			CreateFlags(flagIndex, pos, scale);
			flagIndex++;
			if (flagIndex > objectOfFlags.transform.childCount - 1)
				flagIndex = 0;
			flagCount = 0;
		} else
			isFlag = false;
	}

	/// <summary>
	/// Recycled parts may have fallen with physics, so motion and rotation are cleared before
	/// reuse.
	/// </summary>
	private void BuildingPartsResetRigidBody2D() {
		for (int i = 0; i < transform.childCount; i++) {
			building [i].GetComponent<Rigidbody2D> ().velocity = new Vector2 (0.0f, 0.0f);
			building [i].GetComponent<Rigidbody2D> ().angularVelocity = 0.0f;
			building [i].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, 0.0f));
		}
	}

	private void EndGame() {
		// The guard stops a second miss during the 2 s fall from restarting the timer or the top.
		if (!top.activeSelf) {
			Music.Instance.PlaySound (3);
			top.SetActive (true);
			// The top goes one unit above the last part placed, plus the city's own offset.
			top.transform.position = new Vector2 (lastPartPosition.x, buildingPartCount + 1.0f + InstanceBuild.GetTopOffestY());
			building [buildingPartIndex].GetComponent<SpriteRenderer> ().sortingOrder = 9;
			// Enabling physics lets the missed part tumble; Update turns it off again when the
			// timer runs out.
			building [buildingPartIndex].GetComponent<Rigidbody2D> ().simulated = true;
			building [buildingPartIndex].GetComponent<Animator> ().SetTrigger ("isRubble");
			timerToEnd = 2.0f;
			isEnd = true;
		}
	}

	private void PlayBricksParticles(Vector2 position, Vector2 size) {
		// Wide parts (more than 2.5) emit 50 particles, narrow ones 15.
		bricksParticle.maxParticles = size.x > PART_MOVING_SIZE ? 50 : 15;
		bricksParticle.transform.position = new Vector2 (position.x, position.y - 0.5f);
		var shape = bricksParticle.shape;
		shape.box = new Vector3(size.x, 0.0f, 0.0f);
		bricksParticle.Play ();
	}

	public IBuildingSprites InstanceBuild {
		get { return instanceBuild; }
		set { instanceBuild = value; }
	}
}
