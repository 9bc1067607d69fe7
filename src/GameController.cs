/*
 * Drives each run of the game as a small integer state that other components read through
 * GameStatus and Instance. InitGame resets every subsystem for a new run, and ContinueGame resumes
 * play once after a loss. Update waits for the GameOver flag, which is set from outside, and then
 * either offers a rewarded continue (status 3) or moves to the stats screen (status 4), where a
 * new best score is recorded and ads are shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GameController : MonoBehaviour
{
    //Return Part Coins
    public const int RETURN_PART_COINS_VALUE = 40;
    //Slowmotion Part Coins
    public const int SLOWMOTION_PART_COINS_VALUE = 30;
    //Game State
    int gameStatus;
    /// <summary>
    /// Stack of earlier states: the PreviousGameStatus setter pushes onto it and its getter pops
    /// from it.
    /// </summary>
    List<int> previousGameStatus;
    //Game Score
    int score;
    //Game Over
    bool gameOver;
    //Is Continue
    bool isContinue;
    //Check Game Over Status
    bool isCheckStatus;

    public static GameController Instance { set; get; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        //Check Main Status
        if (!gameOver)
            return;
        //Check Status Once
        if (isCheckStatus)
            return;
        //Show Stats
        if (!isContinue)
        {
            // The continue offer is made only on the first loss of a run, and only when a rewarded
            // video can be shown; otherwise the run goes straight to stats.
            if (!AdsVideoController.Instance.IsRewardedVideoReady())
            {
                GoToStats();
            }
            else
            {
                gameStatus = 3;
                UIController.Instance.UpdateUI();
            }
        }
        else
        {
            GoToStats();
        }
        // Without this, the choice would repeat every frame while gameOver stays true.
        isCheckStatus = true;
    }

    void CheckBestScore()
    {
        if (score > GamePreferences.Instance.BestScore)
        {
            // A record must also be positive, so a zero or negative score never replaces the
            // stored best.
            if (score > 0)
            {
                Music.Instance.PlaySound(6);
                GamePreferences.Instance.BestScore = score;
                UIController.Instance.newRecordText.text = GamePreferences.Instance.Language == 0 ? "NEW RECORD!" : "NOVÝ REKORD!";
            }
        }
        // Runs whether or not a record was set.
        PlayServicesController.Instance.CheckAndUpdateBestScoreData();
    }

    public void Init()
    {
        gameStatus = 0;
        previousGameStatus = new List<int>();
        UIController.Instance.UpdateUI();
        AdsController.Instance.ShowBanner(true);
    }

    public void InitGame(bool reward)
    {
        GamePreferences.Instance.GamesPlayed++;
        UIController.Instance.newRecordText.text = string.Empty;
        UIController.Instance.egoText.text = string.Empty;
        UIController.Instance.ShowGameReturnPartButton(false);
        UIController.Instance.ShowGameSlowmotionPartButton(false);
        Building.Instance.InitGame(reward);
        BackgroundColor.Instance.InitBackgroundColor(Building.Instance.InstanceBuild);
        Clouds.Instance.InitClouds(reward);
        MissionController.Instance.InitGame();
        // A rewarded start begins at 20 points instead of 0, and the Score setter also refreshes
        // the score display.
        Score = reward == false ? 0 : 20;
        isContinue = false;
        isCheckStatus = false;
    }

    public void ContinueGame()
    {
        // A run can be continued only once, because isContinue stays true until InitGame clears
        // it.
        if (isContinue)
            return;
        UIController.Instance.ShowGameReturnPartButton(false);
        UIController.Instance.ShowGameSlowmotionPartButton(false);
        Music.Instance.PlaySound(4);
        Building.Instance.ContinueGame();
        // Clearing this lets Update handle the next loss again, and that loss then goes to stats.
        isCheckStatus = false;
        isContinue = true;
    }

    public void GoToStats()
    {
        AdsController.Instance.ShowInterstitial();
        AdsController.Instance.ShowBanner(true);
        CheckBestScore();
        gameStatus = 4;
        UIController.Instance.UpdateUI();
    }

    public int GameStatus
    {
        set { gameStatus = value; }
        get { return gameStatus; }
    }

    public int PreviousGameStatus
    {
        set { previousGameStatus.Add(value); }
        get
        {
            // Last throws InvalidOperationException when the stack is empty, so every read needs a
            // matching earlier write.
            int returnValue = previousGameStatus.Last();
            previousGameStatus.RemoveAt(previousGameStatus.Count - 1);
            return returnValue;
        }
    }

    public int Score
    {
        set { score = value; UIController.Instance.UpdateScore(); }
        get { return score; }
    }

    public bool GameOver
    {
        set { gameOver = value; }
        get { return gameOver; }
    }
}
