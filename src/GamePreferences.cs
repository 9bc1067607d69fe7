/*
 * Keeps every persistent setting and progress value in Unity PlayerPrefs. Awake writes a default
 * for each key that is not stored yet, so the getters return those defaults on a first launch. The
 * properties read and write PlayerPrefs directly on each access, with no cached copy. Values are
 * flushed to disk with PlayerPrefs.Save when the app is paused or quits.
 */
using UnityEngine;

public class GamePreferences : MonoBehaviour
{
    public static GamePreferences Instance { set; get; }

    private void Awake()
    {
        // This must be assigned before other components reach GamePreferences.Instance;
        // LanguageController already writes the language from its own Awake.
        Instance = this;

        // Each block below writes its default only when the key is absent, so values saved in
        // earlier sessions are never reset here.
        if (!PlayerPrefs.HasKey("bestscore"))
        {
            PlayerPrefs.SetInt("bestscore", 0);
        }


        if (!PlayerPrefs.HasKey("gamesplayed"))
        {
            PlayerPrefs.SetInt("gamesplayed", 0);
        }

        if (!PlayerPrefs.HasKey("coins"))
        {
            PlayerPrefs.SetInt("coins", 0);
        }

        // Sound, music, the tutorial flag and the Play Games login flag start at 1, while the
        // counters and other flags start at 0.
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
        }

        if (!PlayerPrefs.HasKey("tutorial"))
        {
            PlayerPrefs.SetInt("tutorial", 1);
        }

        if (!PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 0);
        }

        if (!PlayerPrefs.HasKey("noads"))
        {
            PlayerPrefs.SetInt("noads", 0);
        }

        if (!PlayerPrefs.HasKey("googleplayserviceslogin"))
        {
            PlayerPrefs.SetInt("googleplayserviceslogin", 1);
        }

        if (!PlayerPrefs.HasKey("missionindex"))
        {
            PlayerPrefs.SetInt("missionindex", 0);
        }

        if (!PlayerPrefs.HasKey("firstgame"))
        {
            PlayerPrefs.SetInt("firstgame", 0);
        }

        if (!PlayerPrefs.HasKey("buildindex"))
        {
            PlayerPrefs.SetInt("buildindex", 0);
        }

        // Building slot 0 is the only building slot seeded with 1. Slots 1 to 7 start at 0 and are
        // set to 1 by InAppController when their purchase is found.
        if (!PlayerPrefs.HasKey("build0"))
        {
            PlayerPrefs.SetInt("build0", 1);
        }

        if (!PlayerPrefs.HasKey("build1"))
        {
            PlayerPrefs.SetInt("build1", 0);
        }

        if (!PlayerPrefs.HasKey("build2"))
        {
            PlayerPrefs.SetInt("build2", 0);
        }

        if (!PlayerPrefs.HasKey("build3"))
        {
            PlayerPrefs.SetInt("build3", 0);
        }

        if (!PlayerPrefs.HasKey("build4"))
        {
            PlayerPrefs.SetInt("build4", 0);
        }

        if (!PlayerPrefs.HasKey("build5"))
        {
            PlayerPrefs.SetInt("build5", 0);
        }

        if (!PlayerPrefs.HasKey("build6"))
        {
            PlayerPrefs.SetInt("build6", 0);
        }

        if (!PlayerPrefs.HasKey("build7"))
        {
            PlayerPrefs.SetInt("build7", 0);
        }

        // Quiz slot 0 likewise starts at 1 and slots 1 to 7 at 0; these keys are read and written
        // through GetQuiz and SetQuiz.
        if (!PlayerPrefs.HasKey("quiz0"))
        {
            PlayerPrefs.SetInt("quiz0", 1);
        }

        if (!PlayerPrefs.HasKey("quiz1"))
        {
            PlayerPrefs.SetInt("quiz1", 0);
        }

        if (!PlayerPrefs.HasKey("quiz2"))
        {
            PlayerPrefs.SetInt("quiz2", 0);
        }

        if (!PlayerPrefs.HasKey("quiz3"))
        {
            PlayerPrefs.SetInt("quiz3", 0);
        }

        if (!PlayerPrefs.HasKey("quiz4"))
        {
            PlayerPrefs.SetInt("quiz4", 0);
        }

        if (!PlayerPrefs.HasKey("quiz5"))
        {
            PlayerPrefs.SetInt("quiz5", 0);
        }

        if (!PlayerPrefs.HasKey("quiz6"))
        {
            PlayerPrefs.SetInt("quiz6", 0);
        }

        if (!PlayerPrefs.HasKey("quiz7"))
        {
            PlayerPrefs.SetInt("quiz7", 0);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // The save is forced only when the app goes into the background, not when it resumes.
        if(pauseStatus == true)
        {
            PlayServicesController.Instance.SaveGPServicesLogInStatus();
            PlayerPrefs.Save();
        }
    }

    private void OnApplicationQuit()
    {
        // This repeats the pause path, so data also reaches disk when the app exits without
        // pausing first.
        PlayServicesController.Instance.SaveGPServicesLogInStatus();
        PlayerPrefs.Save();
    }

    public int BestScore
    {
        // GameController writes this only for a positive score above the stored one.
        set { PlayerPrefs.SetInt("bestscore", value); }
        get { return PlayerPrefs.GetInt("bestscore"); }
    }

    public int GamesPlayed
    {
        // GameController.InitGame increments this at the start of each run.
        set { PlayerPrefs.SetInt("gamesplayed", value); }
        get { return PlayerPrefs.GetInt("gamesplayed"); }
    }

    public int Coins
    {
        set { PlayerPrefs.SetInt("coins", value); }
        get { return PlayerPrefs.GetInt("coins"); }
    }

    public int Sound
    {
        set { PlayerPrefs.SetInt("sound", value); }
        get { return PlayerPrefs.GetInt("sound"); }
    }

    public int Music
    {
        set { PlayerPrefs.SetInt("music", value); }
        get { return PlayerPrefs.GetInt("music"); }
    }

    public int Tutorial
    {
        set { PlayerPrefs.SetInt("tutorial", value); }
        get { return PlayerPrefs.GetInt("tutorial"); }
    }

    public int Language
    {
        // 0 selects the English texts and any other value the Slovak ones; LanguageController
        // overwrites it from the system language at each start.
        set { PlayerPrefs.SetInt("language", value); }
        get { return PlayerPrefs.GetInt("language"); }
    }

    public int NoAds
    {
        // InAppController sets this to 1 when the ad-removal purchase succeeds or is found in the
        // inventory.
        set { PlayerPrefs.SetInt("noads", value); }
        get { return PlayerPrefs.GetInt("noads"); }
    }

    public int GooglePlayServicesLogIn
    {
        set { PlayerPrefs.SetInt("googleplayserviceslogin", value); }
        get { return PlayerPrefs.GetInt("googleplayserviceslogin"); }
    }

    public int MissionIndex
    {
        // Index into MissionController's 20 missions; MissionController never raises it past 19.
        set { PlayerPrefs.SetInt("missionindex", value); }
        get { return PlayerPrefs.GetInt("missionindex"); }
    }

    public int FirstGame
    {
        set { PlayerPrefs.SetInt("firstgame", value); }
        get { return PlayerPrefs.GetInt("firstgame"); }
    }

    public int BuildIndex
    {
        set { PlayerPrefs.SetInt("buildindex", value); }
        get { return PlayerPrefs.GetInt("buildindex"); }
    }

    public int Build0
    {
        // Each Build property holds 1 for an unlocked building and 0 otherwise; InAppController
        // maps purchase indexes 1 to 7 onto Build1 to Build7.
        set { PlayerPrefs.SetInt("build0", value); }
        get { return PlayerPrefs.GetInt("build0"); }
    }

    public int Build1
    {
        set { PlayerPrefs.SetInt("build1", value); }
        get { return PlayerPrefs.GetInt("build1"); }
    }

    public int Build2
    {
        set { PlayerPrefs.SetInt("build2", value); }
        get { return PlayerPrefs.GetInt("build2"); }
    }

    public int Build3
    {
        set { PlayerPrefs.SetInt("build3", value); }
        get { return PlayerPrefs.GetInt("build3"); }
    }

    public int Build4
    {
        set { PlayerPrefs.SetInt("build4", value); }
        get { return PlayerPrefs.GetInt("build4"); }
    }

    public int Build5
    {
        set { PlayerPrefs.SetInt("build5", value); }
        get { return PlayerPrefs.GetInt("build5"); }
    }

    public int Build6
    {
        set { PlayerPrefs.SetInt("build6", value); }
        get { return PlayerPrefs.GetInt("build6"); }
    }

    public int Build7
    {
        set { PlayerPrefs.SetInt("build7", value); }
        get { return PlayerPrefs.GetInt("build7"); }
    }

    public int GetQuiz(int id)
    {
        // The key is "quiz" plus the id, so id 3 reads "quiz3"; an id outside 0 to 7 has no seeded
        // key and reads as 0, the PlayerPrefs default.
        return PlayerPrefs.GetInt("quiz" + id);
    }
    public void SetQuiz(int id, int value)
    {
        // Writing an id outside 0 to 7 creates a new key that Awake does not seed.
        PlayerPrefs.SetInt("quiz" + id, value);
    }
}
