/*
 * Drives the game through Play, which builds a fresh scene on its own prefs file and captures
 * console output, then checks the status, UI text, preferences and output lines each click leaves
 * behind. Most steps go through Play.Click, which runs the named handler. The store and sign-in
 * steps use Scene.Click and then Scene.Frame, so the waiting state can be checked before the
 * answer arrives one frame later. Values set straight on GamePreferences.Instance or
 * GameController.Instance take a test past play it does not need, such as the building selection,
 * the tutorial or earning coins.
 */
using System;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, driven through the handlers a player clicks.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The prefs file starts empty, so every counter shows zero and the game opens on the menu with
    /// music playing and Play Games signed in. The ad, store and Play Games lines checked at the
    /// end are console output that Play captured during start-up.
    /// </summary>
    [Fact]
    public void StartUp()
    {
        using Play play = new Play();
        Assert.Equal(STATUS.MENU, Play.Status);
        Assert.Equal("BEST SCORE: 0", UIController.Instance.bestScoreTexts[0].text);
        Assert.Equal("GAMES PLAYED: 0", UIController.Instance.gamesPlayedTexts[0].text);
        Assert.Equal("0", UIController.Instance.coinsTexts[0].text);
        Assert.True(UIController.Instance.menuUI.activeSelf);
        Assert.True(Music.Instance.musicSource.isPlaying);
        // Sign-in succeeds at start-up here, while the PlayGames test shows that a saved login
        // flag of 0 keeps the game from signing in.
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        foreach (string said in new[] { "ad: banner", "ad: rewarded video", "store: billing supported", "store: the inventory holds no purchase", "play games: local player signed in", "play games: score 0 reported" })
            Assert.Contains(said, play.Output);
    }

    /// <summary>
    /// A first game goes from the menu to building selection and then to the game. Tutorial is
    /// cleared first, so selecting a building leads straight to GAME and not to TUTORIAL.
    /// </summary>
    [Fact]
    public void PlayARound()
    {
        using Play play = new Play();
        GamePreferences.Instance.Tutorial = 0;
        play.Click("UIController.OnClickPlay");
        Assert.Equal(STATUS.SELECT_BUILD, Play.Status);
        play.Click("SelectBuildController.OnClickSelectBuild");
        Assert.Equal(STATUS.GAME, Play.Status);

        // A clean drop at score 0 adds one point and two coins, and shows a text in egoText.
        play.DropClean();
        Assert.Equal(1, GameController.Instance.Score);
        Assert.Equal(2, GamePreferences.Instance.Coins);
        Assert.NotEmpty(UIController.Instance.egoText.text);
        // EndRound misses until the top part shows, then waits for it to fall; the first game over
        // of a round offers the continue screen, and skipping the reward moves on to stats.
        play.EndRound();
        Assert.Equal(STATUS.CONTINUE, Play.Status);
        play.Click("UIController.OnClickSkipReward");
        Assert.Equal(STATUS.STATS, Play.Status);
        // The score is read back because EndRound's drops decide its final value. The best score
        // starts at 0, so finishing this round sets it to that score and shows the new record
        // text.
        int score = GameController.Instance.Score;
        Assert.Equal("<b>SCORE: " + score + "</b>", UIController.Instance.resultScoreText.text);
        Assert.Equal("BEST SCORE: " + score, UIController.Instance.bestScoreTexts[0].text);
        Assert.Equal("NEW RECORD!", UIController.Instance.newRecordText.text);

        // Once a game has been played, the play button starts a round at once, with no building
        // selection.
        play.Click("UIController.OnClickPlay");
        Assert.Equal(STATUS.GAME, Play.Status);
    }

    /// <summary>
    /// With empty prefs the tutorial is on, so selecting a building opens TUTORIAL instead of GAME.
    /// Clicking the tutorial prompt then starts the game, sets the Tutorial pref to 0 for later
    /// rounds and clears the prompt text.
    /// </summary>
    [Fact]
    public void Tutorial()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickPlay");
        play.Click("SelectBuildController.OnClickSelectBuild");
        Assert.Equal(STATUS.TUTORIAL, Play.Status);
        Assert.StartsWith("<b>PLACE THE PART", UIController.Instance.tutorialGameText.text);
        play.Click("UIController.OnClickTutorialGame");
        Assert.Equal(STATUS.GAME, Play.Status);
        Assert.Equal(0, GamePreferences.Instance.Tutorial);
        Assert.Empty(UIController.Instance.tutorialGameText.text);
    }

    /// <summary>
    /// Both power-up buttons show only once a trimmed part has been placed, and 100 coins covers
    /// both. The coin counts below give the prices: slow motion takes 29 (100 to 71) and returning
    /// the part takes 40 (71 to 31).
    /// </summary>
    [Fact]
    public void PowerUps()
    {
        using Play play = new Play();
        GamePreferences.Instance.Coins = 100;
        play.StartRound();
        // An offset over 1 cuts the 5-wide part to less than 4, which the return power-up must
        // then undo.
        play.DropWhen(d => Math.Abs(d) > 1.0f);
        float cutWidth = play.Scene.MovingPart.GetComponent<SpriteRenderer>().size.x;
        Assert.True(UIController.Instance.gameReturnPartButton.activeSelf);
        Assert.True(UIController.Instance.gameSlowmotionPartButton.activeSelf);

        play.Click("UIController.OnClickGameSlowmotionPartButton");
        Assert.Equal(71, GamePreferences.Instance.Coins);
        // partSpeed is private, so it is read by reflection; 1.25 is half the 2.5 that the rule
        // test reads when a slow-motion click changes nothing.
        Assert.Equal(1.25f, typeof(Building).GetField("partSpeed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Building.Instance));

        // Returning the part takes the point back, from 1 to 0, and restores the full width of 5.
        play.Click("UIController.OnClickGameReturnPartButton");
        Assert.Equal(0, GameController.Instance.Score);
        Assert.Equal(31, GamePreferences.Instance.Coins);
        Assert.Equal(5.0f, play.Scene.MovingPart.GetComponent<SpriteRenderer>().size.x);
        Assert.True(cutWidth < 4.0f);
    }

    /// <summary>
    /// FirstGame and Tutorial are set as they would be after earlier play, and one frame lets the
    /// menu show the first reward offer.
    /// </summary>
    [Fact]
    public void RewardedVideo()
    {
        using Play play = new Play();
        GamePreferences.Instance.FirstGame = 1;
        GamePreferences.Instance.Tutorial = 0;
        play.Scene.Frame();
        Assert.True(UIController.Instance.rewardObjects[0].activeSelf);
        // Starting from the reward counts as a played game. The round begins at score 20, with
        // every one of the BUILDING_PARTS children already active.
        play.Click("UIController.OnClickRewardStart");
        Assert.Equal(STATUS.GAME, Play.Status);
        Assert.Equal(1, GamePreferences.Instance.GamesPlayed);
        Assert.Equal(20, GameController.Instance.Score);
        Assert.Equal(Scene.BUILDING_PARTS, Enumerable.Range(0, Scene.BUILDING_PARTS).Count(i => Building.Instance.transform.GetChild(i).gameObject.activeSelf));

        // Continuing after game over resumes the round without recording a best score. It also
        // hides the fallen top and gives a moving part half the full width, 2.5 instead of 5.
        play.EndRound();
        Assert.Equal(STATUS.CONTINUE, Play.Status);
        play.Click("UIController.OnClickRewardContinue");
        Assert.Equal(STATUS.GAME, Play.Status);
        Assert.Equal(0, GamePreferences.Instance.BestScore);
        Assert.False(Building.Instance.top.activeSelf);
        Assert.Equal(2.5f, play.Scene.MovingPart.GetComponent<SpriteRenderer>().size.x);
    }

    /// <summary>
    /// The first mission is 25. Setting the score to 24 and making one clean drop reaches it, but
    /// the mission index moves only when the round is closed with the skip. The next round then
    /// shows the second mission, 50.
    /// </summary>
    [Fact]
    public void Missions()
    {
        using Play play = new Play();
        play.StartRound();
        Assert.Equal("REACH THE DISTANCE 25m", UIController.Instance.missionText.text);
        GameController.Instance.Score = 24;
        play.DropClean();
        play.EndRound();
        play.Click("UIController.OnClickSkipReward");
        Assert.Equal(1, GamePreferences.Instance.MissionIndex);
        play.Click("UIController.OnClickPlay");
        Assert.Equal("REACH THE DISTANCE 50m", UIController.Instance.missionText.text);
    }

    /// <summary>
    /// Index 0 needs no unlock and has no previous button. The next landmark is locked, so it
    /// offers the unlock and buy buttons instead of select.
    /// </summary>
    [Fact]
    public void BuildingSelection()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickPlay");
        SelectBuildController select = SelectBuildController.Instance;
        Assert.Equal("CITY TOWER (TRNAVA)", select.nameBuildText.text);
        Assert.False(select.previousBuildButton.activeSelf);
        play.Click("SelectBuildController.OnClickNextBuild");
        Assert.Equal("CITY CASTLE (BANSKÁ BYSTRICA)", select.nameBuildText.text);
        // In this scene each sprite is named after the field and index it came from, so the shown
        // image can be checked by name.
        Assert.Equal("SelectBuildController.buildSprites[1]", select.buildImage.sprite.name);
        Assert.True(select.unlockBuildButton.activeSelf && select.buyBuilldButton.activeSelf);
        Assert.False(select.selectbuildButton.activeSelf);

        // The info button toggles: while the info panel is open, its label reads CANCEL.
        play.Click("SelectBuildController.OnClickInfoBuild");
        Assert.Equal("CANCEL", select.infoBuildButtonText.text);
        Assert.True(select.infoBuild.activeSelf);

        // Scene.Click is used here so the waiting text can be checked before one Frame brings the
        // store's cancelled answer.
        play.Scene.Click("SelectBuildController.OnClickBuyBuild");
        Assert.Equal("PLEASE WAIT..", select.purchaseStatusText.text);
        play.Scene.Frame();
        Assert.Equal("PURCHASE CANCELLED!", select.purchaseStatusText.text);

        // The unlock price is all 4000 coins, which leaves 0. The select button then replaces the
        // unlock button.
        GamePreferences.Instance.Coins = 4000;
        play.Click("SelectBuildController.OnClickUnlockBuild");
        Assert.Equal(0, GamePreferences.Instance.Coins);
        Assert.True(select.selectbuildButton.activeSelf);
        Assert.False(select.unlockBuildButton.activeSelf);

        // From index 1, six clicks reach the last of the eight landmarks. The seventh click comes
        // when the next button is already hidden, and the name check shows the last landmark is
        // still shown. Six previous clicks then return to index 1.
        for (int i = 0; i < 7; i++)
            play.Click("SelectBuildController.OnClickNextBuild");
        Assert.Equal("ORAVA CASTLE (ORAVSKÝ PODZÁMOK)", select.nameBuildText.text);
        Assert.False(select.nextBuildButton.activeSelf);
        for (int i = 0; i < 6; i++)
            play.Click("SelectBuildController.OnClickPreviousBuild");
        // Selecting the unlocked second landmark stores index 1 and points the building at that
        // landmark's instance. Because the prefs are fresh, it also opens the tutorial.
        play.Click("SelectBuildController.OnClickSelectBuild");
        Assert.Equal(1, GamePreferences.Instance.BuildIndex);
        Assert.Same(Banska_Bystrica.Instance, Building.Instance.InstanceBuild);
        Assert.Equal(STATUS.TUTORIAL, Play.Status);
    }

    /// <summary>
    /// StartRound with each index loads that landmark. Its base, the three placed parts, the first
    /// flag, the first rubble and the top must all carry the landmark's sprite prefix. The skip at
    /// the end closes the round, so the next StartRound can begin another.
    /// </summary>
    [Fact]
    public void EightLandmarks()
    {
        using Play play = new Play();
        string[] names = { "Trnava", "Banska_Bystrica", "Bratislava", "Trencin", "Nitra", "Presov", "Kosice", "Oravsky_Hrad" };
        for (int build = 0; build < names.Length; build++)
        {
            play.StartRound(build);
            Assert.Equal(names[build] + ".mainBase", Building.Instance.mainBase.GetComponent<SpriteRenderer>().sprite.name);
            for (int i = 0; i < 3; i++)
            {
                play.DropClean();
                Assert.StartsWith(names[build] + ".", play.Scene.PlacedPart.GetComponent<SpriteRenderer>().sprite.name);
            }
            Assert.Equal(3, GameController.Instance.Score);
            Assert.StartsWith(names[build] + ".flag", Building.Instance.objectOfFlags.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            play.EndRound();
            Assert.StartsWith(names[build] + ".rubble", Building.Instance.objectOfRubbles.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(names[build] + ".top", Building.Instance.top.GetComponent<SpriteRenderer>().sprite.name);
            play.Click("UIController.OnClickSkipReward");
        }
    }

    /// <summary>
    /// Quiz 0 starts open and shows sprite 1. Quiz 1 shows sprite 0, and its button is disabled.
    /// </summary>
    [Fact]
    public void Quizzes()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickQuizMenu");
        Assert.Equal(STATUS.QUIZ_MENU, Play.Status);
        Assert.Equal("UIController.quizButtonSprites[1]", UIController.Instance.quizButtonsImages[0].sprite.name);
        Assert.Equal("UIController.quizButtonSprites[0]", UIController.Instance.quizButtonsImages[1].sprite.name);
        Assert.False(UIController.Instance.quizButtons[1].GetComponent<UnityEngine.UI.Button>().enabled);

        play.Click("UIController.OnClickSelectQuiz", 0);
        Assert.Equal(STATUS.QUIZ, Play.Status);
        // Each right answer is found by matching the shown question text in the question list, so
        // the order in which the quiz asks its questions does not matter.
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal("<b>" + i + "</b> of 5", UIController.Instance.quizProgress.text);
            string question = UIController.Instance.quizQuestion.text;
            play.Click("ProgressQuestionSystem.CheckAnswer", Questions.Instance.questions.First(q => q.question == question).answer);
        }
        Assert.StartsWith("<b>CONGRATULATIONS!</b>", UIController.Instance.quizQuestion.text);
        // Five right answers finish the quiz and pay 500 coins. Back on the quiz menu, quiz 0
        // shows sprite 2 and quiz 1 is opened with sprite 1.
        Assert.Equal(500, GamePreferences.Instance.Coins);
        play.Click("ProgressQuestionSystem.GoToQuizMenu");
        Assert.Equal(STATUS.QUIZ_MENU, Play.Status);
        Assert.Equal("UIController.quizButtonSprites[2]", UIController.Instance.quizButtonsImages[0].sprite.name);
        Assert.Equal("UIController.quizButtonSprites[1]", UIController.Instance.quizButtonsImages[1].sprite.name);
    }

    /// <summary>
    /// Sound, music and tutorial are toggles that start on. The language button switches between
    /// English and Slovak and rewrites the settings, menu and tutorial labels with each switch.
    /// </summary>
    [Fact]
    public void Settings()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickSettings");
        Assert.Equal(STATUS.SETTINGS, Play.Status);
        play.Click("UIController.OnClickSound");
        Assert.Equal(0, GamePreferences.Instance.Sound);
        play.Click("UIController.OnClickMusic");
        Assert.False(Music.Instance.musicSource.isPlaying);
        play.Click("UIController.OnClickMusic");
        Assert.True(Music.Instance.musicSource.isPlaying);
        play.Click("UIController.OnClickTutorial");
        Assert.Equal("TUTORIAL: OFF", UIController.Instance.tutorialText.text);

        play.Click("UIController.OnClickLanguage");
        Assert.Equal("JAZYK: SK", UIController.Instance.languageText.text);
        Assert.Equal("NASTAVENIA", UIController.Instance.settingsText.text);
        Assert.Equal("HRAŤ HRU", UIController.Instance.menuPlayGameText.text);
        Assert.Equal("NÁVOD: VYPNUTÝ", UIController.Instance.tutorialText.text);
        play.Click("UIController.OnClickLanguage");
        Assert.Equal("SETTINGS", UIController.Instance.settingsText.text);

        // As with buying a landmark, the store answers a frame later with a cancel, so the
        // remove-ads button stays.
        play.Scene.Click("UIController.OnClickRemoveAds");
        Assert.Equal("PLEASE WAIT..", UIController.Instance.purchaseStatusText.text);
        play.Scene.Frame();
        Assert.Equal("PURCHASE CANCELLED!", UIController.Instance.purchaseStatusText.text);
        Assert.True(UIController.Instance.removeAdsButton.activeSelf);
    }

    /// <summary>
    /// Escape toggles between the menu and the quit screen, and between the game and pause. From
    /// building selection opened through pause, escape returns to the pause screen rather than to
    /// the menu.
    /// </summary>
    [Fact]
    public void PauseAndBack()
    {
        using Play play = new Play();
        play.Scene.Key(KeyCode.Escape);
        Assert.Equal(STATUS.QUIT, Play.Status);
        play.Scene.Key(KeyCode.Escape);
        Assert.Equal(STATUS.MENU, Play.Status);

        play.StartRound();
        play.Click("UIController.OnClickPause");
        Assert.Equal(STATUS.PAUSE, Play.Status);
        play.Click("UIController.OnClickBack");
        Assert.Equal(STATUS.GAME, Play.Status);
        play.Scene.Key(KeyCode.Escape);
        Assert.Equal(STATUS.PAUSE, Play.Status);
        play.Scene.Key(KeyCode.Escape);
        Assert.Equal(STATUS.GAME, Play.Status);

        // One drop gives the round a score to lose, so the restart's reset to 0 can be seen.
        play.DropClean();
        play.Click("UIController.OnClickPause");
        play.Click("UIController.OnClickRestart");
        Assert.Equal(STATUS.GAME, Play.Status);
        Assert.Equal(0, GameController.Instance.Score);
        play.Click("UIController.OnClickPause");
        play.Click("UIController.OnClickSelectBuild");
        Assert.Equal(STATUS.SELECT_BUILD, Play.Status);
        play.Scene.Key(KeyCode.Escape);
        Assert.Equal(STATUS.PAUSE, Play.Status);
        play.Click("UIController.OnClickMenu");
        Assert.Equal(STATUS.MENU, Play.Status);
    }

    /// <summary>
    /// Escape opens the quit screen with one cross-promotion picture and its text. The promotion
    /// button and the rate button each open one store page link, which gives two in the output.
    /// </summary>
    [Fact]
    public void QuitScreen()
    {
        using Play play = new Play();
        play.Scene.Key(KeyCode.Escape);
        string picture = UIController.Instance.crossGameImage.sprite.name;
        Assert.StartsWith("UIController.crossGameSprites[", picture);
        Assert.NotEmpty(UIController.Instance.crossGameText.text);
        play.Click("UIController.OnClickGameCrossPromotion");
        play.Click("UIController.OnClickRate");
        Assert.Equal(2, play.Output.Split("open url: https://play.google.com/store/apps/details?id=").Length - 1);
        play.Click("UIController.OnClickBack");
        Assert.Equal(STATUS.MENU, Play.Status);

        // Quitting from the quit screen sets HasQuit. Restart then loads a new scene on the same
        // prefs file, where the 7 coins and a login flag of 1 are still found.
        play.Scene.Key(KeyCode.Escape);
        GamePreferences.Instance.Coins = 7;
        play.Click("UIController.OnClickQuitGame");
        Assert.True(play.Scene.HasQuit);
        play.Restart();
        Assert.Equal(7, GamePreferences.Instance.Coins);
        Assert.Equal(1, GamePreferences.Instance.GooglePlayServicesLogIn);
    }

    /// <summary>
    /// Each share handler writes the link it opens to the output, and the share targets are picked
    /// by index 0 and 1. The score share includes the score 12. The invite text follows the
    /// language: English first, then Slovak after one toggle.
    /// </summary>
    [Fact]
    public void Sharing()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickShareGame", 0);
        Assert.Contains("open url: https://www.facebook.com/dialog/feed?app_id=", play.Output);
        play.Click("UIController.OnClickShareGame", 1);
        Assert.Contains("status=Play%20Slovakia%20Up%21%20%0ADownload%20link%20-%3E%20https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3D", play.Output);
        GameController.Instance.Score = 12;
        play.Click("UIController.OnClickShareScore");
        Assert.Contains("status=I%20reach%20distance%2012m%21%20%0APlay%20Slovakia%20Up%20-%3E%20https", play.Output);
        play.Click("UIController.OnClickInviteFriend");
        Assert.Contains("| Download it for FREE |", play.Output);
        play.Click("UIController.OnClickLanguage");
        play.Click("UIController.OnClickInviteFriend");
        Assert.Contains("| Stiahni zadarmo |", play.Output);
        play.Click("UIController.OnClickBrand");
        Assert.Contains("store/apps/dev?id=", play.Output);
        foreach (string site in new[] { "facebook", "twitter", "instagram" })
        {
            play.Click("UIController.OnClickBrandMedia", Array.IndexOf(new[] { "facebook", "twitter", "instagram" }, site));
            Assert.Contains("open url: https://" + (site == "twitter" ? "" : "www.") + site + ".com/", play.Output);
        }
    }

    /// <summary>
    /// Saved prefs with the login flag 0 and a best score of 30 keep the game from signing in at
    /// start-up. Clicking the high score button first shows the wait text without opening the
    /// leaderboard. One frame later sign-in has finished, the text is cleared and the leaderboard
    /// shows the saved 30.
    /// </summary>
    [Fact]
    public void PlayGames()
    {
        using Play play = new Play("googleplayserviceslogin=0\nbestscore=30\n");
        Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
        play.Scene.Click("UIController.OnClickHighscore");
        Assert.Equal("PLEASE WAIT..", UIController.Instance.GPSStatusText[0].text);
        Assert.DoesNotContain("leaderboard", play.Output);
        play.Scene.Frame();
        Assert.Empty(UIController.Instance.GPSStatusText[0].text);
        Assert.Contains("play games: local player signed in", play.Output);
        Assert.Contains("play games: leaderboard shows best score 30", play.Output);

        // The 25 achievement, within reach of the saved best score of 30, appears in the output
        // when achievements are shown.
        play.Click("UIController.OnClickAchievements");
        Assert.Contains("play games: achievements shown: ACHIEVEMENT_SCORE_25_ID", play.Output);
    }

    /// <summary>
    /// Values changed in one session must still be found after Restart reads the same prefs file.
    /// The scene is sent a pause first, and sound is changed through its toggle rather than set
    /// directly.
    /// </summary>
    [Fact]
    public void SavedProgress()
    {
        using Play play = new Play();
        GamePreferences.Instance.BestScore = 9;
        GamePreferences.Instance.Build3 = 1;
        GamePreferences.Instance.SetQuiz(1, 1);
        GamePreferences.Instance.MissionIndex = 2;
        play.Click("UIController.OnClickSound");
        play.Scene.Run("pause");
        play.Restart();
        Assert.Equal("BEST SCORE: 9", UIController.Instance.bestScoreTexts[0].text);
        Assert.Equal(1, GamePreferences.Instance.Build3);
        Assert.Equal(1, GamePreferences.Instance.GetQuiz(1));
        Assert.Equal(2, GamePreferences.Instance.MissionIndex);
        Assert.Equal(0, GamePreferences.Instance.Sound);
    }
}
