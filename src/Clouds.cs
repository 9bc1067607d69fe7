/*
 * Keeps a pool of child cloud sprites moving in the background. Init takes every child and gives
 * it a sprite from one randomly chosen set, a random x, a height of three units per child index
 * and a random phase. Each frame Update first recycles clouds that fell below the camera, but only
 * after UpdateClouds has armed a one-shot flag. It then sways two of every three clouds sideways
 * while the game status is 2. InitClouds re-runs Init, and its argument decides whether the clouds
 * start visible.
 */
using UnityEngine;

public class Clouds : MonoBehaviour
{
    public static Clouds Instance { get; set; }

    /// <summary>
    /// Parallel arrays indexed by child order; cloudTransitions holds each cloud's phase for the
    /// sine sway.
    /// </summary>
    GameObject[] clouds;
    float[] cloudTransitions;

    bool isUpdateClouds;

    const int BORDER = 10;
    const int MAX_BORDER = 70;

    int cloudsType;
    public Sprite[] basicClouds;
    public Sprite[] squareClouds;
    public Sprite[] ovalClouds;

    //Use this for instance
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        Init(false);
	}
	
	// Update is called once per frame
	void Update () {
        PositionsBaseOnCamera();
        Move();
    }

    void Move()
    {
        if(GameController.Instance.GameStatus == 2)
        {
            for(int i = 0; i < clouds.Length; i++)
            {
                // Clouds with index 0, 3, 6 and so on stay put. The rest get x = sin(phase) * 8,
                // so x stays within -8..8, and at 1/50 phase per second a full swing takes about
                // 314 seconds.
                if (i%3 != 0)
                {
                    cloudTransitions[i] += Time.deltaTime / 50;
                    clouds[i].transform.position = new Vector2(Mathf.Sin(cloudTransitions[i]) * 8, clouds[i].transform.position.y);
                }
            }
        }
    }

    void PositionsBaseOnCamera()
    {
       
        // Runs one pass per UpdateClouds call; the flag is cleared after the loop, so recycling
        // happens only on the frame after a call.
        if (isUpdateClouds)
        {
            for (int i = 0; i < clouds.Length; i++)
            {
                if (Camera.main.transform.position.y > BORDER)
                {
                    if (Camera.main.transform.position.y < MAX_BORDER)
                    {
                        // A cloud more than 10 units below the camera moves to 10 or 11 units
                        // above it, at an integer x from -7 to 6 with a scale of 0.5 to 1.25, and
                        // is enabled. For example, a camera at y 30 lifts a cloud at y 18 to 40 or
                        // 41. With the camera outside 10..70 nothing moves.
                        if (clouds[i].transform.position.y < Camera.main.transform.position.y - BORDER)
                        {
                            int plus = Random.Range(0, 2);
                            float scale = Random.Range(0.5f, 1.25f);

                            clouds[i].transform.position = new Vector2(Random.Range(-7, 7), Camera.main.transform.position.y + BORDER + plus);
                            clouds[i].transform.localScale = new Vector2(scale, scale);
                            if (!clouds[i].activeInHierarchy)
                            {
                                clouds[i].SetActive(true);
                            }
                        }
                    }
                }
            }
            isUpdateClouds = false;
        }
    }

    void Init(bool reward)
    {
        clouds = new GameObject[transform.childCount];
        cloudTransitions = new float[clouds.Length];
        // One type is drawn per Init, so all clouds share a sprite set, and the chosen array must
        // hold at least one sprite.
        cloudsType = Random.Range(0, 3);
        for (int i = 0; i < transform.childCount; i++)
        {
            clouds[i] = transform.GetChild(i).gameObject;
            clouds[i].SetActive(reward);
            // Child 4 starts at y 12, and each child's active state follows the reward argument.
            clouds[i].transform.position = new Vector2(Random.Range(-7, 7), i *3);
            clouds[i].transform.localScale = new Vector2(1,1);
            switch (cloudsType)
            {
                case 0:
                    clouds[i].GetComponent<SpriteRenderer>().sprite = basicClouds[Random.Range(0, basicClouds.Length)];
                    break;
                case 1:
                    clouds[i].GetComponent<SpriteRenderer>().sprite = squareClouds[Random.Range(0, squareClouds.Length)];
                    break;
                case 2:
                    clouds[i].GetComponent<SpriteRenderer>().sprite = ovalClouds[Random.Range(0, ovalClouds.Length)];
                    break;
            }
            // An integer start phase of 0..19 keeps the clouds from swaying in step.
            cloudTransitions[i] = Random.Range(0, 20);
        }
        isUpdateClouds = false;
    }

    public void InitClouds(bool reward)
    {
        Init(reward);   
    }

    public void UpdateClouds()
    {
        isUpdateClouds = true;
    }

    
}
