/*
 * Checks the screen shown when a level ends. Tests reach it through GameTest helpers such as
 * Finish and ToLevel, then read the screen with Sprite, Shown and Find and stored progress with
 * Pref. The outcome reaches the screen as the GameOver string pref, which one theory writes by
 * hand before loading the scene. Unlocks, the Rate Us counter and ad removal live in prefs, so
 * later steps in a test see what earlier ones saved.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void O1_LevelCompleteOpensTheNextLevel()
    {
        string log = Finish(2);
        Assert.Equal(3, Pref("UnlockedLevel"));
        Assert.Equal("LevelComplete", Sprite("Tag"));
        Assert.True(Shown("Next"));
        Assert.Contains("InterstitialAd show YOUR_GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("BannerView load YOUR_RECTANGLE_AD_UNIT_ID", log);
        Assert.Contains("GA progression Complete Level_2_is_Completed", log);
        Assert.False(Shown("RateUs"));
    }

    [Fact]
    public void O1_OnlyTheNewestLevelUnlocksTheNext()
    {
        // Level 3 is already unlocked, so finishing level 1 must leave UnlockedLevel at 3 and not
        // lower it.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        Run("click Play", "click 1", "click Select", "click Select", "enter Checkpoint1", "wait 0.1");
        Assert.Equal("LevelComplete", Sprite("Tag"));
        Assert.Equal(3, Pref("UnlockedLevel"));
    }

    [Fact]
    public void O1_LastLevelUnlocksNothingMoreAndHomeTakesNextsPlace()
    {
        // After the last level nothing more unlocks and Home moves to x 300, where Next would sit.
        Finish(10);
        Assert.Equal(10, Pref("UnlockedLevel"));
        Assert.False(Shown("Next"));
        Assert.Equal(300, Find("Home").transform.position.x);
        string log = Run("click Home", "click Play");
        Assert.DoesNotContain("Exception", log);
        Assert.Equal(10, Pref("LevelID"));
        Assert.Equal("10_2", Sprite("10"));
    }

    [Fact]
    public void O2_CrashedShowsItsSpriteAndHomeInNextsPlace()
    {
        string log = ToLevel(1, "enter Traffic_1", "wait 0.1");
        Assert.Equal("Crashed", Sprite("Tag"));
        Assert.False(Shown("Next"));
        Assert.Equal(300, Find("Home").transform.position.x);
        Assert.Contains("InterstitialAd show YOUR_GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("GA progression Fail Level_1_is_Failed", log);
    }

    /// <summary>
    /// An outcome string can hold several markers and the screen shows the first it matches, so
    /// LevelComplete Crashed shows LevelComplete; violation sprites are drawn at 1.25 scale, the
    /// rest at 1.
    /// </summary>
    [Theory]
    [InlineData("Time'sUp", "Time'sUp", 1)]
    [InlineData("Violation1", "Violation1", 1.25f)]
    [InlineData("Violation2", "Violation2", 1.25f)]
    [InlineData("LevelComplete Crashed", "LevelComplete", 1)]
    public void O2_OutcomesMatchByTheFirstMarkerTheyHold(string outcome, string sprite, float scale)
    {
        ToLevel(1);
        PlayerPrefs.SetString("GameOver", outcome);
        Application.LoadLevel("GameOver");
        Run("wait 0.1");
        Assert.Equal(sprite, Sprite("Tag"));
        Assert.Equal(scale, Find("Tag").transform.localScale.x);
    }

    [Fact]
    public void O3_NextRestartAndHome()
    {
        Finish(1);
        Run("click Next");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(2, Pref("LevelID"));
        Run("enter Traffic_1", "click Restart");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(2, Pref("LevelID"));
        Run("enter Traffic_1", "click Home");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void O4_RateUsEveryThirdCompletionUntilReviewed()
    {
        // CallRU at 2 makes this completion the third, so the prompt shows and the counter returns
        // to 0.
        PlayerPrefs.SetInt("CallRU", 2);
        Finish(1);
        Assert.True(Shown("RateUs"));
        Assert.Equal(0, Pref("CallRU"));
        Run("click Cross");
        Assert.False(Shown("RateUs"));
        PlayerPrefs.SetInt("CallRU", 2);
        Run("click Restart", "enter Checkpoint1", "wait 0.1", "click Feedback");
        Assert.False(Shown("RateUs"));
        PlayerPrefs.SetInt("CallRU", 2);
        Run("click Restart", "enter Checkpoint1", "wait 0.1");
        Assert.Contains("OpenURL YOUR_RATE_US_LINK", Run("click Review"));
        Assert.Equal(1, Pref("RateUs"));
        Assert.False(Shown("RateUs"));
        PlayerPrefs.SetInt("CallRU", 2);
        // RateUs is now 1, so the prompt stays hidden even with CallRU at 2.
        Run("click Restart", "enter Checkpoint1", "wait 0.1");
        Assert.False(Shown("RateUs"));
    }

    [Fact]
    public void M5_RemoveAdsOnTheGameOverScreen()
    {
        Finish(1);
        // Called on the GameOver instance directly; afterwards the next completion shows no
        // interstitial.
        GameOver.Instance.RemoveAds();
        Assert.False(Shown("RemoveAds"));
        Assert.DoesNotContain("InterstitialAd show", Run("click Restart", "enter Checkpoint1", "wait 0.1"));
    }
}
