/*
 * Shows the current distance mission at the start of a run and marks it completed on the stats
 * screen when the score reaches its limit. Update polls GameStatus every frame, and two flags make
 * each of these happen once per run; InitGame clears the flags through Init. The mission index is
 * kept in GamePreferences and indexes three parallel 20-entry arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{
    public static MissionController Instance { set; get; }

    private void Awake()
    {
        Instance = this;
    }

    public Animator animatorMission;

    string[] missionsENG = {"REACH THE DISTANCE 25m", "REACH THE DISTANCE 50m", "REACH THE DISTANCE 75m", "REACH THE DISTANCE 100m",
        "REACH THE DISTANCE 125m", "REACH THE DISTANCE 150m", "REACH THE DISTANCE 175m", "REACH THE DISTANCE 200m",
        "REACH THE DISTANCE 225m", "REACH THE DISTANCE 250m", "REACH THE DISTANCE 275m", "REACH THE DISTANCE 300m",
        "REACH THE DISTANCE 325m", "REACH THE DISTANCE 350m", "REACH THE DISTANCE 375m", "REACH THE DISTANCE 400m",
        "REACH THE DISTANCE 425m", "REACH THE DISTANCE 450m", "REACH THE DISTANCE 475m", "REACH THE DISTANCE 500m"};

    string[] missionsSK = {"DOSIAHNI VÝŠKU 25m", "DOSIAHNI VÝŠKU 50m", "DOSIAHNI VÝŠKU 75m", "DOSIAHNI VÝŠKU 100m",
        "DOSIAHNI VÝŠKU 125m", "DOSIAHNI VÝŠKU 150m", "DOSIAHNI VÝŠKU 175m", "DOSIAHNI VÝŠKU 200m",
        "DOSIAHNI VÝŠKU 225m", "DOSIAHNI VÝŠKU 250m", "DOSIAHNI VÝŠKU 275m", "DOSIAHNI VÝŠKU 300m",
        "DOSIAHNI VÝŠKU 325m", "DOSIAHNI VÝŠKU 350m", "DOSIAHNI VÝŠKU 375m", "DOSIAHNI VÝŠKU 400m",
        "DOSIAHNI VÝŠKU 425m", "DOSIAHNI VÝŠKU 450m", "DOSIAHNI VÝŠKU 475m", "DOSIAHNI VÝŠKU 500m"};

    /// <summary>
    /// Limits line up with the texts by position, with limit = 25 × (index + 1), so index 3 needs a
    /// score of at least 100.
    /// </summary>
    int[] missionsScoreLimits = { 25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 375, 400, 425, 450, 475, 500 };

    bool isShowMission;
    bool isMissionDone;

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        ShowMission();
        MissionDone();
    }

    void Init()
    {
        //States Init
        isMissionDone = false;
        // Both flags and the animator are reset so the mission is shown and checked again in the
        // next run.
        isShowMission = false;
        //Animation Init
        animatorMission.Rebind();
    }

    void ShowMission()
    {
        if (GameController.Instance.GameStatus == 2 && !isShowMission)
        {
            Music.Instance.PlaySound(2);
            // The language picks the text array: 0 gives English and any other value gives Slovak.
            UIController.Instance.UpdateMissionText(GamePreferences.Instance.Language == 0 ? missionsENG[GamePreferences.Instance.MissionIndex] :
                missionsSK[GamePreferences.Instance.MissionIndex]);
            animatorMission.SetTrigger("isShow");
            isShowMission = true;
        }
    }

    void MissionDone()
    {
        // Example: with MissionIndex 3 and a final score of 120, the limit of 100 is met, so that
        // mission's text is shown and the index then moves to 4.
        if (GameController.Instance.GameStatus == 4 && !isMissionDone && GameController.Instance.Score >= missionsScoreLimits[GamePreferences.Instance.MissionIndex])
        {
            Music.Instance.PlaySound(2);
            UIController.Instance.UpdateMissionText(GamePreferences.Instance.Language == 0 ? missionsENG[GamePreferences.Instance.MissionIndex] :
                missionsSK[GamePreferences.Instance.MissionIndex]);
            animatorMission.SetTrigger("isDone");
            // The index stops at 19, the last entry, so once every mission is done the final one
            // repeats in every run.
            if (GamePreferences.Instance.MissionIndex < missionsENG.Length - 1)
            {
                GamePreferences.Instance.MissionIndex++;
            }
            isMissionDone = true;
        }
    }

    public void InitGame()
    {
        Init();
    }
}
