/*
 * Connects the game to Google Play Games: it signs the player in, sends the saved best score to a
 * leaderboard and unlocks score achievements. Awake activates the platform only when the saved
 * login flag is 1, and the first Update then authenticates and sends score data. If a show button
 * is pressed while signed out, the click handler activates the platform and sets flags. The next
 * Update then authenticates and, in its callback, opens the screen that was asked for.
 * SaveGPServicesLogInStatus stores the sign-in result, which the next Awake reads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class PlayServicesController : MonoBehaviour
{
    public static PlayServicesController Instance { get; set;}

    private void Awake()
    {
        Instance = this;

        // With a flag of 0 the platform stays inactive until one of the show buttons activates it.
        if(GamePreferences.Instance.GooglePlayServicesLogIn == 1)
            PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Set in Start so that the first Update runs the startup sign-in once.
    /// </summary>
    private bool checkStart;
    /// <summary>
    /// Set by the click handlers when the player is not authenticated, and used up on the next
    /// Update.
    /// </summary>
    private bool checkActivation;
    /// <summary>
    /// These remember which screen the player asked for, so the authentication callback can open it
    /// once sign-in finishes.
    /// </summary>
    private bool checkAchievements;
    private bool checkHighscore;
    private void Start()
    {
        checkStart = true;
        checkActivation = false;
        checkAchievements = false;
        checkHighscore = false;
    }
    /// <summary>
    /// The sign-in work runs here rather than in the click handlers, so a sign-in started from a
    /// button runs on the frame after the platform was activated.
    /// </summary>
    private void Update()
    {
        // check start
        if(checkStart)
        {
            if(GamePreferences.Instance.GooglePlayServicesLogIn == 1)
                PlayGamesPlatform.Instance.Authenticate((bool success) => {
                    // This runs whatever the success value is, so the score is sent and
                    // achievements are checked right after the startup sign-in attempt.
                    CheckAndUpdateBestScoreData();
                });
            
            // Cleared at once so the startup sign-in is tried once per scene load, not every
            // frame.
            checkStart = false;
        }
        
        // check login
        if(checkActivation)
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) => {
                if(success)
                    CheckAndUpdateBestScoreData();

                // Clears the wait message that the click handler showed, after both success and
                // failure.
                UIController.Instance.UpdateGPSStatusText(string.Empty);

                // check to show achievements ui
                if(checkAchievements)
                {
                    Social.ShowAchievementsUI();
                    // Reset inside the callback so the achievements screen opens once per request.
                    checkAchievements = false;
                }

                // check to show highscore ui
                if(checkHighscore)
                {
                    Social.ShowLeaderboardUI();
                    checkHighscore = false;
                }
            });
            // Cleared at once, not in the callback, so Update does not start another Authenticate
            // every frame while the first is still pending.
            checkActivation = false;
        }
    }

    // check and update best score data
    public void CheckAndUpdateBestScoreData()
    {
        // Both calls read the same stored best score, so the achievements and the leaderboard stay
        // in step with it.
        UnlockBestScoreAchievements(GamePreferences.Instance.BestScore);
        SendBestScore(GamePreferences.Instance.BestScore);
    }

    // show achievements
    public void OnClickShowAchievements()
    {
        // If already signed in, the screen opens now and the data is sent again; otherwise the
        // work waits for Update.
        if(PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // show achievement
            Social.ShowAchievementsUI();
            CheckAndUpdateBestScoreData();
        }
        else
        {
            PlayGamesPlatform.Activate();

            // please wait
            UIController.Instance.UpdateGPSStatusText((GamePreferences.Instance.Language == 0) ? "PLEASE WAIT.." : "PROSÍM ČAKAJTE..");
            // Setting both flags makes the next Update authenticate and then open the achievements
            // screen from its callback.
            checkActivation = true;
            checkAchievements = true;
        }
    }

    // show highscore
    public void OnClickShowHighscore()
    {   
        if(PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // show highscore
            Social.ShowLeaderboardUI();
            CheckAndUpdateBestScoreData();
        }
        else
        {
            PlayGamesPlatform.Activate();

            // please wait
            UIController.Instance.UpdateGPSStatusText((GamePreferences.Instance.Language == 0) ? "PLEASE WAIT.." : "PROSÍM ČAKAJTE..");
            // The same deferral as for achievements, except that the callback opens the
            // leaderboard.
            checkActivation = true;
            checkHighscore = true;
        }
    }

    // save to google play status 
    public void SaveGPServicesLogInStatus()
    {
        // Stores 1 when authenticated and 0 otherwise; Awake and the startup check in Update read
        // this value.
        GamePreferences.Instance.GooglePlayServicesLogIn = (PlayGamesPlatform.Instance.IsAuthenticated()) ? 1 : 0;
    }


    

    /// <summary>
    /// Sends the score to the leaderboard; the callback is empty, so the result of the report is
    /// ignored.
    /// </summary>
    private void SendBestScore(int bestScore)
    {
        //BestScore_Id
        PlayGamesPlatform.Instance.ReportScore(bestScore,"LEADERBOARD_BEST_SCORE_ID", (bool success) => {
            // callback
        });
    }
    /// <summary>
    /// Runs twenty checks, one for each threshold from 25 to 500 in steps of 25. Each check needs
    /// both the score and a mission index of at least threshold/25 - 1. For example, a best score
    /// of 130 with mission index 3 unlocks the 25, 50, 75 and 100 achievements. The 125 achievement
    /// is reached by score but needs mission index 4. Every qualifying achievement is reported
    /// again at 100 percent on each call.
    /// </summary>
    private void UnlockBestScoreAchievements(int bestScore)
    {
        if(bestScore >= 25 && GamePreferences.Instance.MissionIndex >= 0)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_25_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 50 && GamePreferences.Instance.MissionIndex >= 1)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_50_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 75 && GamePreferences.Instance.MissionIndex >= 2)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_75_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 100 && GamePreferences.Instance.MissionIndex >= 3)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_100_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 125 && GamePreferences.Instance.MissionIndex >= 4)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_125_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 150 && GamePreferences.Instance.MissionIndex >= 5)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_150_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 175 && GamePreferences.Instance.MissionIndex >= 6)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_175_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 200 && GamePreferences.Instance.MissionIndex >= 7)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_200_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 225 && GamePreferences.Instance.MissionIndex >= 8)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_225_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 250 && GamePreferences.Instance.MissionIndex >= 9)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_250_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 275 && GamePreferences.Instance.MissionIndex >= 10)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_275_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 300 && GamePreferences.Instance.MissionIndex >= 11)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_300_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 325 && GamePreferences.Instance.MissionIndex >= 12)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_325_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 350 && GamePreferences.Instance.MissionIndex >= 13)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_350_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 375 && GamePreferences.Instance.MissionIndex >= 14)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_375_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 400 && GamePreferences.Instance.MissionIndex >= 15)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_400_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 425 && GamePreferences.Instance.MissionIndex >= 16)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_425_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 450 && GamePreferences.Instance.MissionIndex >= 17)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_450_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 475 && GamePreferences.Instance.MissionIndex >= 18)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_475_ID", 100.0f, (bool success) => {
                // callback
            });
        }
        if(bestScore >= 500 && GamePreferences.Instance.MissionIndex >= 19)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_SCORE_500_ID", 100.0f, (bool success) => {
                // callback
            });
        }
    }
}
