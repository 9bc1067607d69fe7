using UnityEngine;

/// <summary>
/// Contains service methods for managing background randomly.
/// </summary>
public class BackgroundColor : MonoBehaviour 
{
    /// <summary>
    /// Contains array of sprites.
    /// </summary>
    public Sprite[] backgroundSprites;
    private SpriteRenderer backgroundImage;

    /// <summary>
    /// Gets or sets the instance of background color.
    /// </summary>
    /// <value>Instance of background color.</value>
    public static BackgroundColor Instance { get; set; }
    
    private void Awake()
	{
		Instance = this;
    }

    private void Start()
    {
        backgroundImage = gameObject.GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        FollowCameraAfterLimit();
    }

    private void FollowCameraAfterLimit()
    {
        // The background stays put until the camera reaches y 160, then keeps 80 units below it,
        // matching the reset position of 80 when y is 160.
        if (Camera.main.transform.position.y >= 160)
        {
            gameObject.transform.position = new Vector2(0, Camera.main.transform.position.y - 80);
        }
    }

    /// <summary>
    /// Inits the background color.
    /// </summary>
    /// <param name="instanceBuild">Object that implements the interface of sprites for every building.</param>
    public void InitBackgroundColor(IBuildingSprites instanceBuild)
    {
        // Picks any sprite with equal odds; the array must not be empty. The instanceBuild
        // argument is not used.
        backgroundImage.sprite = backgroundSprites[Random.Range(0, backgroundSprites.Length)];
        gameObject.transform.position = new Vector2(0, 80);
    }
}
