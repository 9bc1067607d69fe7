using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Contains service methods for managing video ads.
/// </summary>
public class AdsVideoController : MonoBehaviour
{
    private RewardBasedVideoAd startRewardBasedVideo;

    private bool isStartReward;
    private bool isRewardSuccess;
    private bool isRewardFail;
    
    private string[] adVideoId = { "YOUR_VIDEO_AD_UNIT_ID_1",
                                   "YOUR_VIDEO_AD_UNIT_ID_2",
                                   "YOUR_VIDEO_AD_UNIT_ID_3",
                                   "YOUR_VIDEO_AD_UNIT_ID_4",
                                   "YOUR_VIDEO_AD_UNIT_ID_2",
                                   "YOUR_VIDEO_AD_UNIT_ID_3" };

    /// <summary>
    /// Gets or sets the instance of video ads controller.
    /// </summary>
    /// <value>Instance of video ads controller.</value>
    public static AdsVideoController Instance { get; set; }

	public void Awake()
	{
		Instance = this;
	}

	public void Start()
    {
        startRewardBasedVideo = RewardBasedVideoAd.Instance;
        startRewardBasedVideo.OnAdRewarded += HandleStartRewardBasedVideoRewarded;
        startRewardBasedVideo.OnAdClosed += HandleStartRewardBasedVideoClosed;
        RequestStartRewardedVideo();
	}

	private void Update()
    {
        // A rewarded then closed video in the same frame runs only the success branch.
        if (isRewardFail && !isRewardSuccess)
        {
            if (isStartReward)
            {
                // A closed video on the start path still starts the game, with InitGame(false)
                // instead of true.
                GameController.Instance.InitGame(false);
                // Tutorial equal to 1 starts in status 1, otherwise 2.
                GameController.Instance.GameStatus = GamePreferences.Instance.Tutorial == 1 ? 1 : 2;
                GameController.Instance.GameOver = false;
                UIController.Instance.UpdateUI();                
            }
            else if (!isStartReward)
            {
                // A closed video on the continue path ends the run and shows stats.
                GameController.Instance.GoToStats();
            }

            // Each outcome reloads the shared video so the next Show has one ready.
            RequestStartRewardedVideo();
            isRewardFail = false;
        }

        if (isRewardSuccess)
        {
            if (isStartReward)
            {                
                GameController.Instance.InitGame(true);
                GameController.Instance.GameStatus = GamePreferences.Instance.Tutorial == 1 ? 1 : 2;
                GameController.Instance.GameOver = false;
                UIController.Instance.UpdateUI();
            }
            else if (!isStartReward)
            {
                GameController.Instance.GameStatus = 2;
                GameController.Instance.ContinueGame();
                GameController.Instance.GameOver = false;
                UIController.Instance.UpdateUI();
            }
            RequestStartRewardedVideo();
            isRewardSuccess = false;
            isRewardFail = false;
        }
	}
	
    private void RequestStartRewardedVideo()
    {
		AdRequest startRequest = new AdRequest.Builder().Build();
		// The id array holds repeated entries, so those ids are picked more often.
		startRewardBasedVideo.LoadAd(startRequest, adVideoId[UnityEngine.Random.Range(0, adVideoId.Length)]);
    }

    /// <summary>
    /// Shows the rewarded video.
    /// </summary>
    /// <param name="start">Whether to show the video while starting the game.</param>
    public void ShowRewardedVideo(bool start)
    {
        // Clears both flags so an outcome from an earlier video cannot be acted on.
        isStartReward = start;
        isRewardFail = false;
        isRewardSuccess = false;
        startRewardBasedVideo.Show();
    }
    
	/// <summary>
	/// Closing sets the fail flag; Update ignores it when a reward was also given.
	/// </summary>
	public void HandleStartRewardBasedVideoClosed(object sender, EventArgs args)
	{
        isRewardFail = true;
	}
    
    /// <summary>
    /// Ad callbacks only set flags; game state changes in Update.
    /// </summary>
    public void HandleStartRewardBasedVideoRewarded(object sender, Reward args)
	{
        isRewardSuccess = true;
    }

    /// <summary>
    /// Determines if the rewarded video is ready to show.
    /// </summary>
    /// <returns><c>true</c> if the video is ready, otherwise <c>false</c>.</returns>
    public bool IsRewardedVideoReady()
    {
        return startRewardBasedVideo.IsLoaded();
    }
}
