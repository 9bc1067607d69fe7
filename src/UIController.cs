/*
 * Builds and refreshes the game's screen overlay from the shared game state and turns button
 * presses into state changes. The current screen is held as an integer in
 * GameController.Instance.GameStatus, and UpdateUI shows the panel matching it and rewrites every
 * label in English or Slovak from GamePreferences. Button handlers usually play a click, save the
 * current status as PreviousGameStatus, set a new status, and then call UpdateUI so the panels
 * follow. Update routes the Escape key to a back action chosen by the current status, and keeps
 * the reward-ad buttons in sync while on the menu or continue screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour, IUI
{
    //Static instance of class
    public static UIController Instance { get; set; }

    //References to UI
    public Text scoreText;
    /// <summary>
    /// Written only while the status is STATS, as a bold score line in the current language.
    /// </summary>
    public Text resultScoreText;
    public Text egoText;
    public Text coinUpText;
    public Text tutorialGameText;
    public Text missionText;
    public Text soundText;
    public Text musicText;
    public Text tutorialText;
    public Text languageText;
    public Text crossGameText;
    public Text purchaseStatusText;
    public Text newRecordText;

    /// <summary>
    /// Each of these arrays is rewritten as a whole, so the same value can appear on several panels
    /// at once.
    /// </summary>
    public Text[] bestScoreTexts;
    public Text[] gamesPlayedTexts;
    public Text[] GPSStatusText;
    public Text[] coinsTexts;
    public Text gameReturnPartText;
    public Text gameSlowmotionPartText;
    public Text menuPlayGameText;
    public Text rewardInnerTexts;
    public Text[] rewardBonusTexts;
    public Text pauseText;
    public Text pauseBuildingsText;
    public Text pauseQuizzesText;
    public Text pauseHighscoreText;
    public Text pauseAchievementsText;
    public Text pauseGoToMenuText;
    public Text pauseRestartText;
    public Text pauseResumeText;
    public Text continueText;
    public Text nothanksText;
    public Text statsShareScoreText;
    public Text statsInviteFriendText;
    public Text statsRestartText;
    public Text statsGoToMenuText;
    public Text settingsText;
    public Text settingsShareGameText;
    public Text settingsPlayMoreText;
    public Text settingsRemoveAds;
    public Text quitCrossPromoText;
    public Text quitText;
    public Text quitRateText;
    public Text quitQuitText;
    public Text quizmenuText;
    public Text quizmenuGetCoinsText;
    public Text[] quizmenuBuildsText;
    public Text quizProgress;
    public Text quizQuestion;
    public Text quizYes;
    public Text quizNo;

    /// <summary>
    /// Indexed by the stored 0/1 setting: element 0 is shown for a value of 0 and element 1 for a
    /// value of 1, so each of the sound, music and tutorial sprite arrays needs at least two
    /// entries.
    /// </summary>
    public Sprite[] soundSprites;
    public Sprite[] musicSprites;
    public Sprite[] tutorialSprites;
    public Sprite[] crossGameSprites;
    /// <summary>
    /// Indexed directly by the value GetQuiz returns, so it needs three entries for the values 0, 1
    /// and 2.
    /// </summary>
    public Sprite[] quizButtonSprites;

    public Image soundImage;
    public Image musicImage;
    public Image tutorialImage;
    public Image crossGameImage;
    /// <summary>
    /// Parallel to quizButtons: index i of both arrays must refer to the same quiz, because
    /// UpdateQuizButtons walks quizButtons and writes into quizButtonsImages with the same index.
    /// </summary>
    public Image[] quizButtonsImages;

    public GameObject menuUI;
    public GameObject gameUI;
    public GameObject missionsUI;
    public GameObject tutorialUI;
    public GameObject continueUI;
    public GameObject statsUI;
    public GameObject pauseUI;
    public GameObject settingsUI;
    public GameObject quitUI;
    public GameObject selectBuildUI;
    public GameObject quizMenuUI;
    public GameObject selectQuizUI;
    /// <summary>
    /// Shown or hidden together by ShowRewardAds on every frame while on the menu or continue
    /// screen.
    /// </summary>
    public GameObject[] rewardObjects;
    public GameObject removeAdsButton;
    public GameObject gameReturnPartButton;
    public GameObject gameSlowmotionPartButton;
    public GameObject[] quizButtons;

    public Animator animatorEgoText;
    public Animator animatorCoinUptext;

    //Local variables
    private static int crossGameIndex;
    /// <summary>
    /// Channel values are given on a 0–255 scale and divided by 255, because Unity's Color uses 0–1
    /// components; UpdateEgoText picks one of these three at random.
    /// </summary>
    private Color[] slovakColors = new Color[] {
    new Color(199.0f / 255.0f, 70.0f / 255.0f, 60.0f / 255.0f, 255.0f / 255.0f),
    new Color(52.0f / 255.0f, 126.0f / 255.0f, 190.0f / 255.0f, 255.0f / 255.0f),
    Color.white
    };
    /// <summary>
    /// Eight names each with a line break before the city; entry i labels quizmenuBuildsText[i], so
    /// that array can hold at most eight elements or the loop in UpdateUI runs past the end of this
    /// one.
    /// </summary>
    private string[] quizmenuBuildNamesENG = new string[] { 
        "CITY TOWER\n(TRNAVA)", "CITY CASTLE\n(BANSKÁ BYSTRICA)", "BRATISLAVA CASTLE\n(BRATISLAVA)", "TRENČÍN CASTLE\n(TRENČÍN)",
        "NITRA CASTLE\n(NITRA)", "CO-CATHEDRAL OF ST. NICHOLAS\n(PREŠOV)", "JAKAB´S PALACE\n(KOŠICE)", "ORAVA CASTLE\n(ORAVSKÝ PODZÁMOK)" };
    /// <summary>
    /// Slovak counterpart of the English list, kept in the same order so a language switch relabels
    /// the same button.
    /// </summary>
    private string[] quizmenuBuildNamesSK = new string[] {
        "MESTSKÁ VEŽA\n(TRNAVA)", "MESTSKÝ HRAD\n(BANSKÁ BYSTRICA)", "BRATISLAVSKÝ HRAD\n(BRATISLAVA)", "TRENČIANSKY HRAD\n(TRENČÍN)",
        "NITRIANSKÝ HRAD\n(NITRA)", "DÓM SV. MIKULÁŠA\n(PREŠOV)", "JAKABOV PALÁC\n(KOŠICE)", "ORAVSKÝ HRAD\n(ORAVSKÝ PODZÁMOK)"};

    //Awake from INIT
    void Awake()
    {
        // The last instance to wake becomes the shared one that other controllers reach through
        // Instance.
        Instance = this;
    }
    /// <summary>
    /// Only the sound and tutorial controls are set here; the rest of the overlay waits for the
    /// first UpdateUI call.
    /// </summary>
    private void Start()
    {
        CheckSound();
        CheckTutorial();
    }
    /// <summary>
    /// Unity maps the device back key to KeyCode.Escape, so this also serves as the hardware back
    /// button.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }

        // Runs every frame on these two screens, so the reward buttons appear as soon as a
        // rewarded video becomes ready.
        if (GameController.Instance.GameStatus == (int)STATUS.MENU || GameController.Instance.GameStatus == (int)STATUS.CONTINUE)
        {
            ShowRewardAds();
        }
    }
    /// <summary>
    /// Handles the back key depending on the current screen
    /// </summary>
    private void BackButton()
    {
        // Statuses not listed, such as TUTORIAL, CONTINUE and STATS, ignore the back key.
        switch (GameController.Instance.GameStatus)
        {
            // On the menu, back does not exit right away but opens the quit screen, which records
            // MENU as the status to return to.
            case (int)STATUS.MENU:
                ShowQuitScene();
                break;
            case (int)STATUS.GAME:
                OnClickPause();
                break;
            case (int)STATUS.PAUSE:
                OnClickBack();
                break;
            case (int)STATUS.SETTINGS:
                OnClickBack();
                break;
            case (int)STATUS.QUIT:
                OnClickBack();
                break;
            case (int)STATUS.SELECT_BUILD:
                OnClickBack();
                break;
            case (int)STATUS.QUIZ_MENU:
                OnClickBack();
                break;
            case (int)STATUS.QUIZ:
                OnClickBack();
                break;
        }
    }

    //UI methods ####################################################################################################
    /// <summary>
    /// Update UI
    /// </summary>
    public void UpdateUI()
    {
        // The purchase message survives only while the settings screen is open; any other refresh
        // wipes it.
        if (GameController.Instance.GameStatus != (int)STATUS.SETTINGS)
            purchaseStatusText.text = string.Empty;

        if (GameController.Instance.GameStatus == (int)STATUS.STATS)
            resultScoreText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "<b>SCORE: " + GameController.Instance.Score + "</b>" : "<b>SKÓRE: " + GameController.Instance.Score + "</b>";
        
        if (GameController.Instance.GameStatus == (int)STATUS.QUIZ_MENU)
            UpdateQuizButtons();

        // The remove-ads button is only ever hidden here, never shown again, so it stays off for
        // the rest of the session.
        if (GamePreferences.Instance.NoAds == 1)
            removeAdsButton.SetActive(false);

        // With the tutorial on, the in-game hint text is filled; otherwise it is cleared so
        // nothing shows over play.
        if (GamePreferences.Instance.Tutorial == 1)
            tutorialGameText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "<b>PLACE THE PART OF BUILDING \n ON THE PREVIOUS PART \n AS CLOSEST AS POSSIBLE</b>" : "<b>UMIESTNI ČASŤ BUDOVY \n NA PREDCHÁDZAJÚCU ČASŤ \n ČO NAJBLIŽŠIE AKO JE MOŽNÉ</b>";
        else
            tutorialGameText.text = string.Empty;

        //Texts
        UpdateGPSStatusText(string.Empty);

        //Checks
        CheckSound();
        // These checks redraw the toggle icons and their labels, so a language change also
        // relabels the settings controls.
        CheckMusic();
        CheckTutorial();
        CheckLanguage();

        //Menu - switch
        menuUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.MENU ? true : false);
        // Each panel is active only when the status equals its own value, so at most one of these
        // panels shows at a time; a status with no panel, if any, hides them all.
        tutorialUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.TUTORIAL ? true : false);
        gameUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.GAME ? true : false);
        continueUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.CONTINUE ? true : false);
        statsUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.STATS ? true : false);
        pauseUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.PAUSE ? true : false);
        settingsUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.SETTINGS ? true : false);
        quitUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.QUIT ? true : false);
        selectBuildUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.SELECT_BUILD ? true : false);
        quizMenuUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.QUIZ_MENU ? true : false);
        selectQuizUI.SetActive(GameController.Instance.GameStatus == (int)STATUS.QUIZ ? true : false);

        //Missions
        ShowMissions();

        //Game stats texts
        UpdateBestScoreText();
        // Best score, games played and coins are re-read from GamePreferences on every refresh
        // rather than cached.
        UpdateGamesPlayedText();
        UpdateCoinsText();

        //Language
        if (GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH) //English
        {
            // A language value matching neither branch leaves every label below unchanged.
            menuPlayGameText.text = "PLAY GAME";
            gameReturnPartText.text = "UNDO";
            gameSlowmotionPartText.text = "SLOW";
            pauseText.text = "PAUSED";
            pauseBuildingsText.text = "BUILDINGS";
            pauseQuizzesText.text = "QUIZZES";
            pauseHighscoreText.text = "HIGHSCORE";
            pauseAchievementsText.text = "ACHIEVEMENTS";
            pauseGoToMenuText.text = "GO TO MENU";
            pauseRestartText.text = "RESTART";
            pauseResumeText.text = "RESUME";
            continueText.text = "CONTINUE";
            nothanksText.text = "NO THANKS";
            statsShareScoreText.text = "SHARE SCORE";
            statsInviteFriendText.text = "INVITE FRIEND";
            statsRestartText.text = "RESTART";
            statsGoToMenuText.text = "GO TO MENU";
            settingsText.text = "SETTINGS";
            settingsShareGameText.text = "SHARE GAME";
            settingsPlayMoreText.text = "PLAY MORE \n GAMES!";
            settingsRemoveAds.text = "REMOVE ADS";
            quitCrossPromoText.text = "LET`S TRY OUR FRIENDS!";
            quitText.text = "<b>YOUR OPINION MATTERS!</b> \n \n TELL YOUR FRIENDS \n WHAT DO YOU THINK ABOUT GAME!";
            quitRateText.text = "WITH PLEASURE";
            quitQuitText.text = "LATER";
            quizmenuText.text = "QUIZZES";
            quizmenuGetCoinsText.text = "GET MORE COINS!";
            // Loops over the on-screen buttons, not the name list, so extra names are simply
            // unused.
            for (int i = 0; i < quizmenuBuildsText.Length; i++)
            {
                quizmenuBuildsText[i].text = quizmenuBuildNamesENG[i];
            }
            quizYes.text = "YES";
            quizNo.text = "NO";
        }
        else if (GamePreferences.Instance.Language == (int)LANGUAGE.SLOVAK) //Slovak
        {
            menuPlayGameText.text = "HRAŤ HRU";
            gameReturnPartText.text = "VRÁTIŤ";
            gameSlowmotionPartText.text = "SPOMALIŤ";
            pauseText.text = "PAUZA";
            pauseBuildingsText.text = "BUDOVY";
            pauseQuizzesText.text = "KVÍZY";
            pauseHighscoreText.text = "REBRÍČKY";
            pauseAchievementsText.text = "BONUSY";
            pauseGoToMenuText.text = "ÍSŤ DO MENU";
            pauseRestartText.text = "REŠTART";
            pauseResumeText.text = "POKRAČOVAŤ";
            continueText.text = "POKRAČOVAŤ";
            nothanksText.text = "NIE ĎAKUJEM";
            statsShareScoreText.text = "ZDIEĽAŤ SKÓRE";
            statsInviteFriendText.text = "POZVAŤ KAMARÁTA";
            statsRestartText.text = "REŠTART";
            statsGoToMenuText.text = "ÍSŤ DO MENU";
            settingsText.text = "NASTAVENIA";
            settingsShareGameText.text = "ZDIEĽAJ HRU";
            settingsPlayMoreText.text = "HRAJ VIAC \n HIER!";
            settingsRemoveAds.text = "ZRUŠIŤ REKLAMU";
            quitCrossPromoText.text = "VYSKÚŠAJ NAŠICH KAMARÁTOV!";
            quitText.text = "<b>TVOJ NÁZOR JE DÔLEŽITÝ!</b> \n \n POVEDZ VŠETKÝM \n ČO SI MYSLÍŠ O HRE!";
            quitRateText.text = "S RADOSŤOU";
            quitQuitText.text = "NESKÔR";
            quizmenuText.text = "KVÍZY";
            quizmenuGetCoinsText.text = "ZÍSKAJ VIAC MINCÍ!";
            for (int i = 0; i < quizmenuBuildsText.Length; i++)
            {
                quizmenuBuildsText[i].text = quizmenuBuildNamesSK[i];
            }
            quizYes.text = "ÁNO";
            quizNo.text = "NIE";
        }
    }
    /// <summary>
    /// Updates score
    /// </summary>
    public void UpdateScore()
    {
        // Bold tags work because Unity UI Text parses rich text when it is enabled on the
        // component.
        scoreText.text = "<b>" + GameController.Instance.Score + "</b>";
    }
    /// <summary>
    /// Updates ego text
    /// </summary>
    public void UpdateEgoText()
    {
        // Random.Range with int bounds excludes the upper one, so with three colors the index is
        // 0, 1 or 2.
        egoText.color = slovakColors[Random.Range(0, slovakColors.Length)];
        // Concatenating with an empty string turns whatever GetEgoText returns into text for the
        // label.
        egoText.text = string.Empty + EgoController.Instance.GetEgoText();
        // Rebind resets the animator to its default state so the ego animation starts over for
        // each new message.
        animatorEgoText.Rebind();
    }
    /// <summary>
    /// Updates coin up text
    /// </summary>
    public void UpdateCoinUpText(int value)
    {
        // For example, a value of 5 shows "+5".
        coinUpText.text = "+" + value;
        // The animator is reset before playing the state named "Play", so a gain during a running
        // animation restarts it from the beginning.
        animatorCoinUptext.Rebind();
        animatorCoinUptext.Play("Play");
        // The total is refreshed right away, so the coin counters match the gain just shown.
        UpdateCoinsText();
    }
    /// <summary>
    /// Updates mmission text
    /// </summary>
    public void UpdateMissionText(string text)
    {
        // Written as given; the caller builds the mission text.
        missionText.text = text;
    }
    /// <summary>
    /// Update best score text
    /// </summary>
    public void UpdateBestScoreText()
    {
        // The label language is chosen per call, so this must be called again after a language
        // switch, as UpdateUI does.
        for (int i = 0; i < bestScoreTexts.Length; i++)
        {
            bestScoreTexts[i].text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "BEST SCORE: " + GamePreferences.Instance.BestScore : "NAJLEPŠIE SKÓRE: " + GamePreferences.Instance.BestScore;
        }
    }
    /// <summary>
    /// Update games played text
    /// </summary>
    public void UpdateGamesPlayedText()
    {
        // Same pattern as the best-score labels, with the games-played count from GamePreferences.
        for (int i = 0; i < gamesPlayedTexts.Length; i++)
        {
            gamesPlayedTexts[i].text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "GAMES PLAYED: " + GamePreferences.Instance.GamesPlayed : "POČET HIER: " + GamePreferences.Instance.GamesPlayed;
        }
    }
    /// <summary>
    /// Update GPS status text
    /// </summary>
    public void UpdateGPSStatusText(string text)
    {
        // UpdateUI passes an empty string, so any status message is cleared on each screen
        // refresh.
        for (int i = 0; i < GPSStatusText.Length; i++)
        {
            GPSStatusText[i].text = text;
        }
    }
    /// <summary>
    /// Update coins text
    /// </summary>
    public void UpdateCoinsText()
    {
        for (int i = 0; i < coinsTexts.Length; i++)
        {
            // The coin count is stored as a number and turned into text for every coin label.
            coinsTexts[i].text = string.Empty + GamePreferences.Instance.Coins;
        }
    }
    /// <summary>
    /// Updates progress text
    /// </summary>
    /// <param name="progress"></param>
    public void UpdateProgressText(string progress)
    {
        // Set from outside; the caller formats the progress string.
        quizProgress.text = progress;
    }
    /// <summary>
    /// Updates question text
    /// </summary>
    /// <param name="question"></param>
    public void UpdateQuestionText(string question)
    {
        // The question text is also supplied by the caller and shown unchanged.
        quizQuestion.text = question;
    }
    /// <summary>
    /// Update quiz buttons
    /// </summary>
    public void UpdateQuizButtons()
    {
        // quizButtons decides the loop length, so quizButtonsImages needs at least as many
        // entries.
        for (int i = 0; i < quizButtons.Length; i++)
        {
            // A value of 0 shows the first sprite and disables the Button component so it cannot
            // be pressed; 1 and 2 enable it with their own sprites; any other value leaves that
            // button as it was.
            if (GamePreferences.Instance.GetQuiz(i) == 0)
            {
                quizButtonsImages[i].sprite = quizButtonSprites[0];
                quizButtons[i].gameObject.GetComponent<Button>().enabled = false;
            }
            else if (GamePreferences.Instance.GetQuiz(i) == 1)
            {
                quizButtonsImages[i].sprite = quizButtonSprites[1];
                quizButtons[i].gameObject.GetComponent<Button>().enabled = true;
            }
            else if (GamePreferences.Instance.GetQuiz(i) == 2)
            {
                quizButtonsImages[i].sprite = quizButtonSprites[2];
                quizButtons[i].gameObject.GetComponent<Button>().enabled = true;
            }
        }
    }

    //UI buttons methods ####################################################################################################
    public void OnClickAchievements()
    {
        // Sound index 9 is the click played by most buttons in this class.
        Music.Instance.PlaySound(9);
        PlayServicesController.Instance.OnClickShowAchievements();
    }
    /// <summary>
    /// Returns to the single saved status, so back goes only one step; a second press returns to
    /// whatever that status saved, not further.
    /// </summary>
    public void OnClickBack()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.GameStatus = GameController.Instance.PreviousGameStatus;
        UpdateUI();
    }
    /// <summary>
    /// Opens the developer's store page in the system browser or store app.
    /// </summary>
    public void OnClickBrand()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }
    /// <summary>
    /// The media value is compared against the MEDIA enum; a value matching none of the three opens
    /// nothing.
    /// </summary>
    public void OnClickBrandMedia(int media)
    {
        switch (media)
        {
            case (int)MEDIA.FACEBOOK: //Facebook
                Application.OpenURL("https://www.facebook.com/ValtaniaGames/");
                break;
            case (int)MEDIA.TWITTER: //Twitter
                Application.OpenURL("https://twitter.com/ValtaniaGames");
                break;
            case (int)MEDIA.INSTAGRAM: //Instagram
                Application.OpenURL("https://www.instagram.com/valtania.games/");
                break;
        }
    }
    /// <summary>
    /// Relies on crossGameIndex set by ShowQuitScene, so the link matches the name and picture
    /// shown on the quit screen.
    /// </summary>
    public void OnClickGameCrossPromotion()
    {
        // crossGameIndex is compared with CROSS_GAME values, so the enum order must match the
        // order of gamesNames and crossGameSprites.
        switch (crossGameIndex)
        {
            case (int)CROSS_GAME.VEGETABLE_SHARKS:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.vegetables.sharks.android");
                break;
            case (int)CROSS_GAME.HANGMAN_SNAKE:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.hangmansnake");
                break;
            case (int)CROSS_GAME.DOLPHIN_CIRCLE:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.dolphincircle");
                break;
            case (int)CROSS_GAME.TAPPY_BRAIN_PARTY:
                Application.OpenURL("https://play.google.com/store/apps/details?id=tappy.brain.party.android");
                break;
            case (int)CROSS_GAME.HALLOWEEN_CHALLENGE:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.halloweenchallenge");
                break;
            case (int)CROSS_GAME.TRANSITION:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.transition");
                break;
            case (int)CROSS_GAME.RAINBOW_ANIMALS:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.rainbowanimals");
                break;
            case (int)CROSS_GAME.KING_ARTHUR:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.kingarthur");
                break;
            case (int)CROSS_GAME.SANTA_ON_FIRE:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.santaonfire");
                break;
            case (int)CROSS_GAME.TRUMP_SPACE_INVADERS:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.trumpspaceinvaders");
                break;
        }
    }
    /// <summary>
    /// Like achievements, the leaderboard display is handed to PlayServicesController.
    /// </summary>
    public void OnClickHighscore()
    {
        Music.Instance.PlaySound(9);
        PlayServicesController.Instance.OnClickShowHighscore();
    }
    /// <summary>
    /// Goes to the menu directly without saving a previous status.
    /// </summary>
    public void OnClickMenu()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.GameStatus = (int)STATUS.MENU;
        UpdateUI();
    }
    /// <summary>
    /// Saves the game status first so OnClickBack from the pause screen resumes the game.
    /// </summary>
    public void OnClickPause()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        GameController.Instance.GameStatus = (int)STATUS.PAUSE;
        UpdateUI();
    }
    /// <summary>
    /// The game is initialised before the status changes, so the next screen opens on a fresh
    /// round.
    /// </summary>
    public void OnClickPlay()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.InitGame(false);
        // A FirstGame value of 1 starts play at once, through the tutorial screen if enabled; a
        // value of 0 first opens building selection, saving the menu status for the back key.
        if (GamePreferences.Instance.FirstGame == 1)
        {
            GameController.Instance.GameStatus = GamePreferences.Instance.Tutorial == 1 ? (int)STATUS.TUTORIAL : (int)STATUS.GAME;
        }
        else if (GamePreferences.Instance.FirstGame == 0)
        {
            GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
            GameController.Instance.GameStatus = (int)STATUS.SELECT_BUILD;
        }
        // Cleared for both branches so the game-area buttons, which check GameOver, respond again.
        GameController.Instance.GameOver = false;

        UpdateUI();
    }
    /// <summary>
    /// UpdateUI runs before InitSelectBuildUI, so the selection panel is already active when it is
    /// initialised.
    /// </summary>
    public void OnClickSelectBuild()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        GameController.Instance.GameStatus = (int)STATUS.SELECT_BUILD;
        UpdateUI();
        SelectBuildController.Instance.InitSelectBuildUI();
    }
    /// <summary>
    /// The quiz menu's buttons are refreshed by UpdateUI because the status is QUIZ_MENU.
    /// </summary>
    public void OnClickQuizMenu()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        GameController.Instance.GameStatus = (int)STATUS.QUIZ_MENU;
        UpdateUI();
    }
    /// <summary>
    /// The same index is given to the question set and to the progress tracker before the quiz
    /// panel is shown, so both refer to the same quiz.
    /// </summary>
    public void OnClickSelectQuiz(int index)
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        Questions.Instance.InitQuestionsAboutTowers(index);
        ProgressQuestionSystem.Instance.InitQuiz(index);
        GameController.Instance.GameStatus = (int)STATUS.QUIZ;
        UpdateUI();
    }
    /// <summary>
    /// Called on every UpdateUI, so the missions panel is active on every screen.
    /// </summary>
    public void ShowMissions()
    {
        missionsUI.SetActive(true);
    }
    /// <summary>
    /// Picks one promoted game at random, fills the quit screen with its name and picture, and
    /// saves the current status so back returns there.
    /// </summary>
    public void ShowQuitScene()
    {
        string[] gamesNames = new string[] {
            "VEGETABLES SHARKS",
            "HANGMAN SNAKE",
            "DOLPHIN CIRCLE",
            "TAPPY BRAIN PARTY",
            "HALLOWEEN CHALLENGE",
            "TRANSITION",
            "RAINBOW ANIMALS",
            "KING ARTHUR: MAGIC SWORD",
            "SANTA ON FIRE",
            "TRUMP SPACE INVADERS"
        };
        // With ten names the index is 0 to 9, since the int form of Random.Range excludes the
        // upper bound.
        crossGameIndex = Random.Range(0, gamesNames.Length);

        // The same index reads the sprite array, so crossGameSprites needs at least as many
        // entries as gamesNames.
        crossGameText.text = gamesNames[crossGameIndex];
        crossGameImage.sprite = crossGameSprites[crossGameIndex];
        // Saving the status before switching lets OnClickBack leave the quit screen to the screen
        // it came from.
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        GameController.Instance.GameStatus = (int)STATUS.QUIT;
        UpdateUI();
    }
    /// <summary>
    /// The sign-in status is saved before quitting so the saved state reflects this session.
    /// </summary>
    public void OnClickQuitGame()
    {
        PlayServicesController.Instance.SaveGPServicesLogInStatus();
        Application.Quit();
    }
    /// <summary>
    /// Opens this game's store page so the player can rate it.
    /// </summary>
    public void OnClickRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.valtania.slovakiaup");
    }
    /// <summary>
    /// The purchase is handed to InAppController; this class does not change any state for it.
    /// </summary>
    public void OnClickRemoveAds()
    {
        Music.Instance.PlaySound(9);
        InAppController.Instance.BuyRemoveAds();
    }
    /// <summary>
    /// Unlike OnClickPlay, restart never passes through building selection; it goes straight to the
    /// tutorial or the game.
    /// </summary>
    public void OnClickRestart()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.InitGame(false);
        GameController.Instance.GameStatus = GamePreferences.Instance.Tutorial == 1 ? (int)STATUS.TUTORIAL :(int)STATUS.GAME;
        GameController.Instance.GameOver = false;
        UpdateUI();
    }
    /// <summary>
    /// Passes true, while OnClickRewardContinue passes false; the flag is how AdsVideoController
    /// tells the two reward buttons apart.
    /// </summary>
    public void OnClickRewardStart()
    {
        Music.Instance.PlaySound(9);
        AdsVideoController.Instance.ShowRewardedVideo(true);
    }
    /// <summary>
    /// Shown on the continue screen, where ShowRewardAds also keeps the reward objects in step with
    /// ad readiness.
    /// </summary>
    public void OnClickRewardContinue()
    {
        Music.Instance.PlaySound(9);
        AdsVideoController.Instance.ShowRewardedVideo(false);
    }
    /// <summary>
    /// The status before settings is saved, so back from settings returns there.
    /// </summary>
    public void OnClickSettings()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.PreviousGameStatus = GameController.Instance.GameStatus;
        GameController.Instance.GameStatus = (int)STATUS.SETTINGS;
        UpdateUI();
    }
    /// <summary>
    /// Only two media values are handled; any other value shares nothing.
    /// </summary>
    public void OnClickShareGame(int media)
    {
        switch (media)
        {
            case (int)MEDIA.FACEBOOK: //Facebook
                FacebookController.Instance.ShareGame();
                break;
            case (int)MEDIA.TWITTER: //Twitter
                TwitterController.Instance.ShareGame();
                break;
        }
    }
    /// <summary>
    /// Score sharing goes only through TwitterController, with no media choice.
    /// </summary>
    public void OnClickShareScore()
    {
        TwitterController.Instance.ShareScore();
    }
    /// <summary>
    /// The invite is handed to FirebaseInviteController; no UI state changes here.
    /// </summary>
    public void OnClickInviteFriend()
    {
        FirebaseInviteController.Instance.SendInvite();
    }
    /// <summary>
    /// Declining the reward leaves the continue screen through GameController.GoToStats rather than
    /// setting the status here.
    /// </summary>
    public void OnClickSkipReward()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.GoToStats();
    }
    /// <summary>
    /// Flips between the two languages, then UpdateUI rewrites every label, so one press relabels
    /// the whole overlay.
    /// </summary>
    public void OnClickLanguage()
    {
        Music.Instance.PlaySound(9);

        // Checks ENGLISH before SLOVAK, so each press flips the language exactly once; a value
        // matching neither is left unchanged.
        if(GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH)
        {
            languageText.text = "JAZYK: SK";
            GamePreferences.Instance.Language = (int)LANGUAGE.SLOVAK;
        }
        else if (GamePreferences.Instance.Language == (int)LANGUAGE.SLOVAK)
        {
            languageText.text = "LANGUAGE: ENG";
            GamePreferences.Instance.Language = (int)LANGUAGE.ENGLISH;
        }
        UpdateUI();
    }
    /// <summary>
    /// Flips the stored sound flag between 0 and 1 and swaps the icon; any other stored value is
    /// left unchanged.
    /// </summary>
    public void OnClickSound()
    {
        if (GamePreferences.Instance.Sound == 0)
        {
            soundImage.sprite = soundSprites[1];
            GamePreferences.Instance.Sound = 1;
        }
        else if (GamePreferences.Instance.Sound == 1)
        {
            soundImage.sprite = soundSprites[0];
            GamePreferences.Instance.Sound = 0;
        }
        // The click plays after the flag changes, so it plays under the new sound setting.
        Music.Instance.PlaySound(9);
    }
    /// <summary>
    /// Flips music on or off, unpausing or pausing the current clip to match the new setting.
    /// </summary>
    public void OnClickMusic()
    {
        if (GamePreferences.Instance.Music == 0)
        {
            musicImage.sprite = musicSprites[1];
            GamePreferences.Instance.Music = 1;
            Music.Instance.UnPauseMusicClip();
        }
        else if (GamePreferences.Instance.Music == 1)
        {
            musicImage.sprite = musicSprites[0];
            Music.Instance.PauseMusicClip();
            GamePreferences.Instance.Music = 0;
        }
        Music.Instance.PlaySound(9);
        // Called after the flag changes, so Music sees the new setting when asked to play.
        Music.Instance.PlayMusic();
    }
    /// <summary>
    /// Updates its own label and icon directly instead of calling UpdateUI, so no other part of the
    /// screen is refreshed.
    /// </summary>
    public void OnClickTutorial()
    {
        Music.Instance.PlaySound(9);

        if (GamePreferences.Instance.Tutorial == 0)
        {
            tutorialText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "TUTORIAL: ON" : "NÁVOD: ZAPNUTÝ";
            tutorialImage.sprite = tutorialSprites[1];
            GamePreferences.Instance.Tutorial = 1;
        }
        else if (GamePreferences.Instance.Tutorial == 1)
        {
            tutorialText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "TUTORIAL: OFF" : "NÁVOD: VYPNUTÝ";
            tutorialImage.sprite = tutorialSprites[0];
            GamePreferences.Instance.Tutorial = 0;
        }
    }
    /// <summary>
    /// Leaving the tutorial screen also turns the tutorial setting off, so later plays and restarts
    /// go straight into the game.
    /// </summary>
    public void OnClickTutorialGame()
    {
        Music.Instance.PlaySound(9);
        GameController.Instance.GameStatus = (int)STATUS.GAME;
        GamePreferences.Instance.Tutorial = 0;
        UpdateUI();
    }

    //Utility methods
    public void CheckLanguage()
    {
        // Sets only the language button label; the other texts change in UpdateUI.
        if (GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH)
        {
            languageText.text = "LANGUAGE: ENG";
        }
        else if (GamePreferences.Instance.Language == (int)LANGUAGE.SLOVAK)
        {
            languageText.text = "JAZYK: SK";
        }
    }
    public void CheckSound()
    {
        // A value other than 0 or 1 leaves the sprite as it was, but the label below is still set.
        if(GamePreferences.Instance.Sound == 0)
        {
            soundImage.sprite = soundSprites[0];
        }
        else if (GamePreferences.Instance.Sound == 1)
        {
            soundImage.sprite = soundSprites[1];
        }
        soundText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "SOUNDS" : "ZVUKY";
    }
    public void CheckMusic()
    {
        if (GamePreferences.Instance.Music == 0)
        {
            musicImage.sprite = musicSprites[0];
        }
        else if (GamePreferences.Instance.Music == 1)
        {
            musicImage.sprite = musicSprites[1];
        }
        musicText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "MUSIC" : "HUDBA";
    }
    public void CheckTutorial()
    {
        if(GamePreferences.Instance.Tutorial == 0)
        {
            tutorialText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "TUTORIAL: OFF" : "NÁVOD: VYPNUTÝ";
            tutorialImage.sprite = tutorialSprites[0];
        }
        else if (GamePreferences.Instance.Tutorial == 1)
        {
            tutorialText.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "TUTORIAL: ON" : "NÁVOD: ZAPNUTÝ";
            tutorialImage.sprite = tutorialSprites[1];
        }
    }
    /// <summary>
    /// Reward objects show only when FirstGame is 1 and a rewarded video is ready; otherwise all
    /// are hidden.
    /// </summary>
    public void ShowRewardAds()
    {
        foreach(GameObject g in rewardObjects)
        {
            // The FirstGame test is evaluated first, so ad readiness is not even queried while
            // FirstGame is not 1.
            g.SetActive(GamePreferences.Instance.FirstGame == 1 ? AdsVideoController.Instance.IsRewardedVideoReady() : false);
        }
        // The labels are rewritten each frame as well, so they follow a language change without a
        // refresh.
        rewardInnerTexts.text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "PLAY" : "HRAŤ";
        rewardBonusTexts[0].text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "START ON 20 PARTS" : "ZAČAŤ NA 20 ČASTIACH";
        rewardBonusTexts[1].text = GamePreferences.Instance.Language == (int)LANGUAGE.ENGLISH ? "CONTINUE FROM LAST PART" : "POKRAČOVAŤ OD POSLEDNEJ ČASTI";
    }
    /// <summary>
    /// Requests are ignored outside an active, unfinished game, so the button keeps its state
    /// between rounds.
    /// </summary>
    public void ShowGameReturnPartButton(bool active)
    {
        if (GameController.Instance.GameStatus == (int)STATUS.GAME && !GameController.Instance.GameOver)
        {
            gameReturnPartButton.SetActive(active);
        }
    }
    /// <summary>
    /// Same guard as the undo button: only changes visibility during an active game that is not
    /// over.
    /// </summary>
    public void ShowGameSlowmotionPartButton(bool active)
    {
        if (GameController.Instance.GameStatus == (int)STATUS.GAME && !GameController.Instance.GameOver)
        {
            gameSlowmotionPartButton.SetActive(active);
        }
    }
    /// <summary>
    /// Taps reach Building only while playing and not game over, so taps on other screens are
    /// dropped.
    /// </summary>
    public void OnClickGameButton()
    {
        if (GameController.Instance.GameStatus == (int)STATUS.GAME && !GameController.Instance.GameOver)
        {
            Building.Instance.OnClickBuildPart();
        }
    }
    /// <summary>
    /// Needs a score above zero and enough coins; if either fails, nothing happens and no coins are
    /// spent.
    /// </summary>
    public void OnClickGameReturnPartButton()
    {
        if(GameController.Instance.Score > 0)
        {
            if(GamePreferences.Instance.Coins >= GameController.RETURN_PART_COINS_VALUE)
            {
                Building.Instance.OnClickReturnPart();
                Music.Instance.PlaySound(0);
                // Coins are taken after the undo call; for example, with 25 coins and a cost of
                // 10, the balance becomes 15.
                GamePreferences.Instance.Coins -= GameController.RETURN_PART_COINS_VALUE;
                UpdateCoinsText();
            }
        }
    }
    /// <summary>
    /// Mirrors the undo button but with the slow-motion cost and a different sound index.
    /// </summary>
    public void OnClickGameSlowmotionPartButton()
    {
        if (GameController.Instance.Score > 0)
        {
            if (GamePreferences.Instance.Coins >= GameController.SLOWMOTION_PART_COINS_VALUE)
            {
                Building.Instance.OnClickSlowmotionPart();
                Music.Instance.PlaySound(14);
                // The balance drops by the slow-motion cost, and the coin labels are refreshed
                // right away.
                GamePreferences.Instance.Coins -= GameController.SLOWMOTION_PART_COINS_VALUE;
                UpdateCoinsText();
            }
        }
    }
}
