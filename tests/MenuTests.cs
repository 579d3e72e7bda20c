/*
 * Drives the main menu with scripted Run commands and checks the text log that Run returns, along
 * with saved PlayerPrefs values, which objects are shown, the current scene and Time.timeScale.
 * State carries across the Run calls inside one test, so a later call sees what earlier calls
 * left, such as an open dialog or a purchase flag.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void M1_OpeningRequestsAdsAndStoresRemoveAds()
    {
        string log = Run();
        Assert.Contains("InterstitialAd load YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("InterstitialAd load YOUR_GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.Contains("BannerView load YOUR_BANNER_AD_UNIT_ID", log);
        Assert.Contains("BannerView show YOUR_BANNER_AD_UNIT_ID SmartBanner Top", log);
        // Opening the menu must create the removeads key with 0, even before any purchase.
        Assert.True(PlayerPrefs.HasKey("removeads"));
        Assert.Equal(0, Pref("removeads"));
        Assert.True(Shown("RemoveAds") && Shown("UnlockGame"));
    }

    [Fact]
    public void M1_SavedPurchasesHideTheirButtons()
    {
        // Both flags are saved before Run, so the menu reads them while it opens.
        PlayerPrefs.SetInt("removeads", 1);
        PlayerPrefs.SetInt("AllGame", 1);
        Run();
        Assert.False(Shown("RemoveAds"));
        Assert.False(Shown("UnlockGame"));
    }

    [Fact]
    public void M2_PlayOpensLevelSelection()
    {
        Run("click Play");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void M3_EscapeOpensTheExitDialogAndPauses()
    {
        string log = Run("key escape");
        Assert.Contains("InterstitialAd show YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID", log);
        Assert.True(Shown("ExitDialog"));
        // The open dialog pauses the game at timeScale 0, and No brings it back to 1.
        Assert.Equal(0, Time.timeScale);
        Run("click No");
        Assert.False(Shown("ExitDialog"));
        Assert.Equal(1, Time.timeScale);
        // Reopening the dialog and choosing Yes must log Quit and set the quitting flag.
        Assert.Contains("Quit", Run("key escape", "click Yes"));
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void M4_MoreAppsOpensItsLink()
    {
        Assert.Contains("OpenURL YOUR_MORE_APPS_LINK", Run("click MoreApps"));
    }

    [Fact]
    public void M5_RemovedAdsAreNeitherRequestedNorShown()
    {
        Run();
        MainMenu.Instance.RemoveAds();
        Assert.False(Shown("RemoveAds"));
        // Play, Back and Escape would each load or show an ad, as M1 and M3 check, so none of them
        // may log one now.
        string log = Run("click Play", "click Back", "key escape");
        Assert.Equal(1, Pref("removeads"));
        Assert.DoesNotContain("InterstitialAd", log);
        Assert.DoesNotContain("BannerView", log);
    }

    [Fact]
    public void M6_UnlockFullGameSavesBothFlags()
    {
        Run();
        // Unlocking the full game also saves removeads, so both purchase buttons hide.
        MainMenu.Instance.UnlockFullGame();
        Assert.Equal(1, Pref("AllGame"));
        Assert.Equal(1, Pref("removeads"));
        Assert.False(Shown("RemoveAds") || Shown("UnlockGame"));
    }

    [Fact]
    public void M7_KnownLinkOpensItsUrlAndAnUnknownOneNothing()
    {
        Assert.Contains("OpenURL https://example.com/privacy", Run("link privacy"));
        // terms is not a known link, so nothing is opened.
        Assert.DoesNotContain("OpenURL", Run("link terms"));
        GameObject privacy = Find("Privacy");
        // Turning the object off and on must not register the link twice, so exactly one OpenURL
        // line follows.
        privacy.SetActive(false);
        privacy.SetActive(true);
        Assert.Single(Run("link privacy").Split('\n'), line => line.StartsWith("OpenURL"));
    }

    [Fact]
    public void M8_ExitDialogSendsOpenAndCloseEventsAndAnEmptyOneIsOnlyLogged()
    {
        Assert.Contains("GA design UI_Navigation:Exit_Dialog_Opened", Run("key escape"));
        Assert.Contains("GA design UI_Navigation:Exit_Dialog_Closed", Run("click No"));
        // An empty event type is only logged as a message, and no design event is sent.
        Analytics_Handler.Instance.Analytic_Type("");
        string log = Run();
        Assert.Contains("Enter value to split....", log);
        Assert.DoesNotContain("GA design", log);
    }
}
