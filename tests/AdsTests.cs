/*
 * Checks the ad and analytics calls by driving the game through Run's scripted steps and searching
 * the log text it returns for the lines those calls print. A1 goes from the main menu to Play and
 * back with user consent set; A2 and A3 load the AdsDemo scene and press its IMGUI buttons by
 * label; A4 calls the GameAnalytics helpers directly and collects their output with an empty Run.
 */
using System.Linq;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void A1_AdsPluginStartsOnceAndLivesAcrossScenes()
    {
        // Set before any step, so the consent the plugin starts with is true; the later checks
        // expect it passed on to UnityAds and into the banner request.
        MediationSettings.userConsent = true;
        string log = Run("click Play", "click Back", "wait 0.1");
        Assert.Contains("Permission asked: android.permission.WRITE_EXTERNAL_STORAGE", log);
        Assert.Contains("MobileAds.Initialize YOUR_ADMOB_APP_ID", log);
        Assert.True(UnityAds.gdprConsent);
        Assert.Contains("BannerView load YOUR_BANNER_AD_UNIT_ID npa=0", log);
        // Leaving the menu and coming back must not start the plugin again: one initialization
        // line in the log and one object carrying AdsPlugin.
        Assert.Single(log.Split('\n'), line => line.StartsWith("initiliazePlugin with consent: True"));
        Assert.Single(Engine.objects.Where(go => go.GetComponent<AdsPlugin>() != null));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void A2_AdsAreRequestedShownHiddenAndDestroyedOneAUnit()
    {
        Engine.LoadScene("AdsDemo");
        // The second request is ignored while a banner exists, so only one load line appears; once
        // the banner is destroyed, a new request loads again.
        string log = Run("gui Request Banner", "gui Request Banner", "gui Show Banner", "gui Hide Banner", "gui Destroy Banner");
        Assert.Single(log.Split('\n'), line => line.StartsWith("BannerView load"));
        Assert.Contains("BannerView show YOUR_BANNER_AD_UNIT_ID SmartBanner Top", log);
        Assert.Contains("BannerView hide YOUR_BANNER_AD_UNIT_ID SmartBanner Top", log);
        Assert.Contains("BannerView destroy YOUR_BANNER_AD_UNIT_ID SmartBanner Top", log);
        Assert.Contains("BannerView load", Run("gui Request Banner"));

        log = Run("gui Request RectangleAd", "gui Hide RectangeleAd", "gui Destroy RectangeleAd");
        Assert.Contains("BannerView hide YOUR_RECTANGLE_AD_UNIT_ID MediumRectangle BottomRight", log);
        Assert.Contains("BannerView destroy YOUR_RECTANGLE_AD_UNIT_ID", log);

        log = Run("gui Request Interstitial", "gui Request Interstitial");
        Assert.Single(log.Split('\n'), line => line.StartsWith("InterstitialAd load"));
        // Showing an interstitial also loads the next one for the same unit, so a single run logs
        // both show and load.
        log = Run("gui Show Interstitial");
        Assert.Contains("InterstitialAd show YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("InterstitialAd load YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("InterstitialAd destroy", Run("gui Destroy Interstitial"));

        log = Run("gui Request Rewarded Video", "gui Show Rewarded Video");
        Assert.Contains("RewardBasedVideoAd show YOUR_REWARDED_AD_UNIT_ID", log);
        Assert.Contains("HandleRewardBasedVideoRewarded event received for 1 coins", log);
        Assert.Contains("Complete Reward", log);
    }

    [Fact]
    public void A3_AdTestScreenShowsFpsAndEveryCall()
    {
        Engine.LoadScene("AdsDemo");
        string look = Run("wait 1", "look");
        Assert.Matches("gui label \"\\d+ fps\"", look);
        foreach (string label in new[] { "Request Banner", "Hide Banner", "Show Banner", "Destroy Banner", "Request RectangleAd", "Show RectangleAd",
            "Hide RectangeleAd", "Destroy RectangeleAd", "Request Rewarded Video", "Show Rewarded Video", "Request Interstitial", "Show Interstitial", "Destroy Interstitial" })
            Assert.Contains("gui button \"" + label + "\"", look);
        Run("gui Request RectangleAd");
        Assert.Contains("BannerView show YOUR_RECTANGLE_AD_UNIT_ID", Run("gui Show RectangleAd"));
    }

    [Fact]
    public void A4_ProgressionEventsWithAndWithoutAScore()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level_1");
        // Passing a score of 0 explicitly still logs one score line; the first call, without a
        // score, logs none.
        GA_Progression.NewEvent(GAProgressionStatus.Complete, "World", "Level_1", 0, null);
        string log = Run();
        Assert.Contains("GA progression Start Level_1", log);
        Assert.Contains("GA progression Complete World:Level_1", log);
        Assert.Single(log.Split('\n'), line => line.StartsWith("GA score 0"));
    }
}
