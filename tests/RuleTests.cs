/*
 * Checks the game rules behind the job tests with exact numbers: part width and position after a
 * drop, points and coins per drop, power-up prices, when game over comes, mission and quiz
 * progress, unlock and store results, achievement gates and the start-up language. Each test
 * builds a fresh Play and often sets GamePreferences or the score directly to reach the edge it
 * checks, such as one coin short of a price or the last mission. Store purchases are raised by
 * invoking OpenIABEventManager's success event with SKUs read from InAppController's private
 * constants.
 */
using System;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: drops, combos, power-up prices, game over, missions, quizzes,
/// unlocks, the store, achievements and the language.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// A drop that misses by offset is cut to 5 minus the miss and centred halfway between the part
    /// below and where it fell. Example: with the part below at 0 and an offset of 1.0, the cut
    /// part is 4.0 wide at x 0.5.
    /// </summary>
    [Fact]
    public void ADropIsTrimmedRecentredAndPaid()
    {
        using Play play = new Play();
        play.StartRound();
        GameController.Instance.Score = 10;
        float below = play.Scene.PlacedPart.localPosition.x;
        float offset = play.DropWhen(d => Math.Abs(d) > 0.5f && Math.Abs(d) < 1.5f);
        Transform cut = play.Scene.PlacedPart;
        Assert.Equal(5.0f - Math.Abs(offset), cut.GetComponent<SpriteRenderer>().size.x, 4);
        Assert.Equal(below + offset / 2, cut.localPosition.x, 4);
        // The trimmed drop still adds one point and pays 2 coins, and the cut-off piece shows as
        // rubble.
        Assert.Equal(11, GameController.Instance.Score);
        Assert.Equal(2, GamePreferences.Instance.Coins);
        Assert.True(Building.Instance.objectOfRubbles.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);

        // This clean drop pays 4 coins, bringing the total to 6, and lands exactly over the cut
        // part.
        play.DropClean();
        Assert.Equal(12, GameController.Instance.Score);
        Assert.Equal(2 + 4, GamePreferences.Instance.Coins);
        Assert.Equal(cut.localPosition.x, play.Scene.PlacedPart.localPosition.x);

        // The top appearing is not yet game over; GameOver turns true only after 2.1 seconds of
        // waiting.
        while (!Building.Instance.top.activeSelf)
            play.DropWhen(d => Math.Abs(d) > 2.0f);
        Assert.False(GameController.Instance.GameOver);
        play.Scene.Wait(2.1f);
        Assert.True(GameController.Instance.GameOver);
    }

    /// <summary>
    /// Four clean drops from score 0 give 8 points and 10 coins, paid as 2, 2, 2, then 4. Building
    /// children 5 to 8 show comboParts 0 to 3, and two of the six flags are shown. The fifth clean
    /// drop adds just one point.
    /// </summary>
    [Fact]
    public void FourCleanDropsStackACombo()
    {
        using Play play = new Play();
        play.StartRound();
        for (int i = 0; i < 4; i++)
            play.DropClean();
        Assert.Equal(8, GameController.Instance.Score);
        Assert.Equal(2 + 2 + 2 + 4, GamePreferences.Instance.Coins);
        for (int i = 0; i < 4; i++)
            Assert.Equal("Trnava.comboParts[" + i + "]", Building.Instance.transform.GetChild(5 + i).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, Enumerable.Range(0, 6).Count(i => Building.Instance.objectOfFlags.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled));

        play.DropClean();
        Assert.Equal(9, GameController.Instance.Score);
    }

    /// <summary>
    /// At score 0 neither power-up does anything, and the coins stay at 100. After one trimmed
    /// drop, 39 coins, one short of the 40 return price, hides the return button after a frame, and
    /// the click leaves the score at 1. With 29 coins, slow motion leaves both the coins and the
    /// part speed of 2.5 unchanged.
    /// </summary>
    [Fact]
    public void PowerUpsNeedCoinsAndAScore()
    {
        using Play play = new Play();
        GamePreferences.Instance.Coins = 100;
        play.StartRound();
        play.Click("UIController.OnClickGameReturnPartButton");
        play.Click("UIController.OnClickGameSlowmotionPartButton");
        Assert.Equal(100, GamePreferences.Instance.Coins);
        Assert.False(UIController.Instance.gameReturnPartButton.activeSelf);

        play.DropWhen(d => Math.Abs(d) > 1.0f);
        GamePreferences.Instance.Coins = 39;
        play.Scene.Frame();
        Assert.False(UIController.Instance.gameReturnPartButton.activeSelf);
        play.Click("UIController.OnClickGameReturnPartButton");
        Assert.Equal(1, GameController.Instance.Score);
        Assert.Equal(39, GamePreferences.Instance.Coins);
        GamePreferences.Instance.Coins = 29;
        play.Click("UIController.OnClickGameSlowmotionPartButton");
        Assert.Equal(29, GamePreferences.Instance.Coins);
        Assert.Equal(2.5f, typeof(Building).GetField("partSpeed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Building.Instance));
    }

    /// <summary>
    /// The continue is offered only after the first game over; the second goes straight to stats.
    /// </summary>
    [Fact]
    public void GameOverOffersTheContinueOnce()
    {
        using Play play = new Play();
        play.StartRound();
        play.EndRound();
        Assert.Equal(STATUS.CONTINUE, Play.Status);
        play.Click("UIController.OnClickRewardContinue");
        Assert.Equal(STATUS.GAME, Play.Status);
        play.EndRound();
        Assert.Equal(STATUS.STATS, Play.Status);
    }

    /// <summary>
    /// Each skip from the menu reaches stats. The interstitial line appears only on the sixth skip,
    /// and exactly once.
    /// </summary>
    [Fact]
    public void EverySixthStatsShowsAnInterstitial()
    {
        using Play play = new Play();
        for (int i = 0; i < 5; i++)
            play.Click("UIController.OnClickSkipReward");
        Assert.DoesNotContain("ad: interstitial", play.Output);
        play.Click("UIController.OnClickSkipReward");
        Assert.Single(play.Output.Split('\n'), line => line.StartsWith("ad: interstitial"));
    }

    /// <summary>
    /// A score of 24 is one short of the 25 mission, so the index stays 0. Index 19 shows the 500
    /// mission, and reaching 500 leaves the index at 19, the last.
    /// </summary>
    [Fact]
    public void MissionsNeedTheScoreAndTheLastStays()
    {
        using Play play = new Play();
        play.StartRound();
        GameController.Instance.Score = 24;
        play.Click("UIController.OnClickSkipReward");
        Assert.Equal(0, GamePreferences.Instance.MissionIndex);

        GamePreferences.Instance.MissionIndex = 19;
        play.StartRound();
        Assert.Equal("REACH THE DISTANCE 500m", UIController.Instance.missionText.text);
        GameController.Instance.Score = 500;
        play.Click("UIController.OnClickSkipReward");
        Assert.Equal(19, GamePreferences.Instance.MissionIndex);
    }

    /// <summary>
    /// answer is a bool here. Passing answer == right clicks the true answer when right is true,
    /// and its negation otherwise. Example: answer true and right false clicks false.
    /// </summary>
    private static void Answer(Play play, bool right)
    {
        string question = UIController.Instance.quizQuestion.text;
        play.Click("ProgressQuestionSystem.CheckAnswer", Questions.Instance.questions.First(q => q.question == question).answer == right);
    }

    /// <summary>
    /// One wrong answer out of five fails the quiz with the count 4 OF 5. Further answers leave
    /// that text in place, and quiz 1 stays locked. Two perfect rounds then pay 500 only once, mark
    /// quiz 0 with 2 and open quiz 1 with 1.
    /// </summary>
    [Fact]
    public void AQuizPaysOnceAndFailsWithTheCount()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickQuizMenu");
        play.Click("UIController.OnClickSelectQuiz", 0);
        for (int i = 0; i < 5; i++)
            Answer(play, i != 2);
        Assert.Contains("4 OF 5", UIController.Instance.quizQuestion.text);
        string failed = UIController.Instance.quizQuestion.text;
        play.Click("ProgressQuestionSystem.CheckAnswer", true);
        Assert.Equal(failed, UIController.Instance.quizQuestion.text);
        Assert.Equal(0, GamePreferences.Instance.GetQuiz(1));

        for (int round = 0; round < 2; round++)
        {
            play.Click("UIController.OnClickSelectQuiz", 0);
            for (int i = 0; i < 5; i++)
                Answer(play, true);
        }
        Assert.Equal(500, GamePreferences.Instance.Coins);
        Assert.Equal(2, GamePreferences.Instance.GetQuiz(0));
        Assert.Equal(1, GamePreferences.Instance.GetQuiz(1));
    }

    /// <summary>
    /// 3999 is one short of the 4000 price: the message shows, and the coins, the lock and the
    /// buttons stay as they were.
    /// </summary>
    [Fact]
    public void UnlockingNeedsTheWholePrice()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickPlay");
        play.Click("SelectBuildController.OnClickNextBuild");
        GamePreferences.Instance.Coins = 3999;
        play.Click("SelectBuildController.OnClickUnlockBuild");
        Assert.Equal("NOT ENOUGH COINS!", SelectBuildController.Instance.purchaseStatusText.text);
        Assert.Equal(3999, GamePreferences.Instance.Coins);
        Assert.Equal(0, GamePreferences.Instance.Build1);
        Assert.False(SelectBuildController.Instance.selectbuildButton.activeSelf);
    }

    /// <summary>
    /// Reads the literal of a private const string field, such as NO_ADS, by reflection.
    /// </summary>
    private static string Sku(string name)
    {
        return (string)typeof(InAppController).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
    }

    /// <summary>
    /// A store success for the no-ads SKU sets NoAds and hides both the button and the banner, and
    /// the banner stays hidden after the stats screen. A landmark SKU bought while that landmark's
    /// page is shown unlocks it at once and shows the select button.
    /// </summary>
    [Fact]
    public void APaidAnswerRemovesAdsAndUnlocks()
    {
        using Play play = new Play();
        play.Click("UIController.OnClickSettings");
        OpenIABEventManager.purchaseSucceededEvent(new Purchase { Sku = Sku("NO_ADS") });
        Assert.Equal("PURCHASE SUCCEEDED!", UIController.Instance.purchaseStatusText.text);
        Assert.Equal(1, GamePreferences.Instance.NoAds);
        Assert.False(UIController.Instance.removeAdsButton.activeSelf);
        Assert.EndsWith("ad: banner hidden", play.Output.Trim().Split('\n').Last(line => line.StartsWith("ad: banner")).Trim());
        play.Click("UIController.OnClickSkipReward");
        Assert.EndsWith("ad: banner hidden", play.Output.Trim().Split('\n').Last(line => line.StartsWith("ad: banner")).Trim());

        play.Click("UIController.OnClickSelectBuild");
        play.Click("SelectBuildController.OnClickNextBuild");
        OpenIABEventManager.purchaseSucceededEvent(new Purchase { Sku = Sku("BUILD_BB") });
        Assert.Equal(1, GamePreferences.Instance.Build1);
        Assert.True(SelectBuildController.Instance.selectbuildButton.activeSelf);
    }

    /// <summary>
    /// Score achievements need both the best score and the mission index. Best 75 with mission 1
    /// unlocks only 25 and 50; mission 3 adds 75, and 100 stays locked.
    /// </summary>
    [Fact]
    public void AchievementsNeedTheScoreAndTheMission()
    {
        using Play play = new Play();
        GamePreferences.Instance.BestScore = 75;
        GamePreferences.Instance.MissionIndex = 1;
        PlayServicesController.Instance.CheckAndUpdateBestScoreData();
        Assert.Contains("ACHIEVEMENT_SCORE_25_ID unlocked", play.Output);
        Assert.Contains("ACHIEVEMENT_SCORE_50_ID unlocked", play.Output);
        Assert.DoesNotContain("ACHIEVEMENT_SCORE_75_ID", play.Output);
        GamePreferences.Instance.MissionIndex = 3;
        PlayServicesController.Instance.CheckAndUpdateBestScoreData();
        Assert.Contains("ACHIEVEMENT_SCORE_75_ID unlocked", play.Output);
        Assert.DoesNotContain("ACHIEVEMENT_SCORE_100_ID", play.Output);
    }

    /// <summary>
    /// The menu language comes from LANG at start-up: Slovak and Czech locales get Slovak, and
    /// others get English. LANG is restored in finally, so later tests, which run one at a time,
    /// see the old value.
    /// </summary>
    [Theory]
    [InlineData("sk_SK.UTF-8", "HRAŤ HRU")]
    [InlineData("cs_CZ.UTF-8", "HRAŤ HRU")]
    [InlineData("de_DE.UTF-8", "PLAY GAME")]
    public void TheLanguageFollowsTheSystem(string lang, string play)
    {
        string was = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            using Play game = new Play();
            Assert.Equal(play, UIController.Instance.menuPlayGameText.text);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", was);
        }
    }
}
