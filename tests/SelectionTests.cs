/*
 * Walks through level selection and car selection with scripted Run commands. It checks lock
 * states, the selected level and car saved in PlayerPrefs, button sprites, rewarded-video unlocks
 * and scene changes. Saved keys such as UnlockedLevel, AllGame and Car_N are set before Run, so
 * the screens read them when they open. Later Run calls continue from the screen and state that
 * earlier calls left.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest
{
    /// <summary>
    /// A level button counts as locked while its first child is active. The button is found by
    /// using the level number as its name.
    /// </summary>
    static bool Locked(int level) { return Find(level.ToString()).transform.GetChild(0).gameObject.activeSelf; }

    [Fact]
    public void L1_OpeningUnlocksUpToTheSavedLevelAndSelectsIt()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        string log = Run("click Play");
        Assert.False(Locked(1) || Locked(2) || Locked(3));
        Assert.True(Locked(4));
        // The highest unlocked level becomes LevelID, and its button gets the _2 sprite, which
        // marks the selection, as L2 also shows.
        Assert.Equal(3, Pref("LevelID"));
        Assert.Equal("3_2", Sprite("3"));
        Assert.Contains("InterstitialAd show YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID", log);
    }

    [Fact]
    public void L1_FullGameOpensAllTenLevels()
    {
        PlayerPrefs.SetInt("AllGame", 1);
        Run("click Play");
        // AllGame alone opens level 10, without any UnlockedLevel being saved.
        Assert.False(Locked(10));
        Assert.False(Shown("UnlockGame"));
    }

    [Fact]
    public void L2_OpenLevelIsSelectedAndALockedOneIsNot()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        string log = Run("click Play", "click 2");
        Assert.Equal(2, Pref("LevelID"));
        Assert.Equal("2_2", Sprite("2"));
        // Level 3 loses the selection and falls back to its _1 sprite.
        Assert.Equal("3_1", Sprite("3"));
        Assert.Equal("IMG_2", Sprite("Image"));
        Assert.Contains("GA design UI_Navigation:Level_Selection_Screen2_Selected", log);

        // Locked level 5 still previews IMG_5 in the image, but LevelID and the selected sprite
        // stay on level 2.
        log = Run("click 5");
        Assert.Equal(2, Pref("LevelID"));
        Assert.Equal("2_2", Sprite("2"));
        Assert.Equal("IMG_5", Sprite("Image"));
        Assert.Contains("GA design UI_Navigation:Level_Selection_Screen2_Selected", log);
    }

    [Fact]
    public void L3_UnlockFullGameOpensAndSelectsAllLevels()
    {
        Run("click Play");
        LevelSelection.Instance.UnlockFullGame();
        Assert.False(Locked(10));
        // Unlocking everything selects the last level, 10, and saves four flags.
        Assert.Equal(10, Pref("LevelID"));
        Assert.Equal(1, Pref("UnlockAllLevels"));
        Assert.Equal(1, Pref("AllGame"));
        Assert.Equal(1, Pref("removeads"));
        Assert.False(Shown("UnlockAllLevels") || Shown("UnlockGame"));
    }

    [Fact]
    public void L4_BackAndSelect()
    {
        Run("click Play", "click Back");
        Assert.Equal("MainMenu", Scene);
        Run("click Play", "click Select");
        Assert.Equal("CarSelection", Scene);
    }

    [Fact]
    public void C1_NextAndPreviousShowOneCarByItsKey()
    {
        PlayerPrefs.SetInt("Car_3", 1);
        // Car_3 is saved as unlocked. Previous on the first car stays on Car_1.
        Run("click Play", "click Select", "click Previous");
        Assert.True(Shown("Car_1"));
        Run("click Next");
        Assert.True(Shown("Car_2") && !Shown("Car_1"));
        // Car_2 has no saved key, so Lock shows and Select hides.
        Assert.True(Shown("Lock") && !Shown("Select"));
        Run("click Next");
        // Car_3 is unlocked by its saved key, so Select replaces Lock.
        Assert.True(Shown("Select") && !Shown("Lock"));
        // Three Next presses from Car_3 end on Car_5: 3 to 4 to 5, and the last press stays on 5.
        Run("click Next", "click Next", "click Next");
        Assert.True(Shown("Car_5") && !Shown("Car_4"));
        float turned = Find("Car_5").transform.eulerAngles.y;
        // The shown car keeps turning about y while time passes.
        Run("wait 1");
        Assert.True(Find("Car_5").transform.eulerAngles.y > turned);
    }

    [Fact]
    public void C2_SelectSavesTheCarAndBackReturns()
    {
        Run("click Play", "click Select", "click Back");
        Assert.Equal("LevelSelection", Scene);
        Run("click Select", "click Next", "click Next");
        // All cars are unlocked so that the third car can be selected. CarID is counted from zero,
        // so two Next presses from Car_1 reach Car_3 and save 2.
        CarSelection.Instance.UnLockAllCars();
        Run("click Select");
        Assert.Equal(2, Pref("CarID"));
        Assert.Equal("GamePlay", Scene);
        Assert.True(Shown("Car_3") && !Shown("Car_1"));
    }

    [Fact]
    public void C3_AVideoUnlocksTheSecondCar()
    {
        Run("click Play", "click Select", "click Next");
        // The second car offers a video unlock.
        Assert.True(Shown("WatchVideo"));
        Run("click WatchVideo");
        Assert.Equal("Watch A Video To Unlock This Car", Text("Message"));
        Run("click Watch");
        Assert.Equal(1, Pref("Car_2"));
        Assert.True(Shown("Select"));
        Assert.False(Shown("Lock") || Shown("WatchVideo"));
    }

    [Fact]
    public void C4_AVideoUnlocksAllCars()
    {
        Run("click Play", "click Select", "click UnlockAllCars", "click Watch");
        for (int car = 1; car <= 5; car++) Assert.Equal(1, Pref("Car_" + car));
        Assert.Equal(1, Pref("AllCarsPurchased"));
        Assert.False(Shown("RewardedPanel") || Shown("Offers"));
    }

    [Fact]
    public void C5_FiveVideosUnlockTheFullGame()
    {
        // After four watched videos the counter reads 4/5 and AllGame is still 0. The fifth video
        // saves AllGame, removeads and the last car.
        Run("click Play", "click Select", "click UnlockGame", "click Watch", "click Watch", "click Watch", "click Watch");
        Assert.Equal("4/5", Text("Counter"));
        Assert.Equal(0, Pref("AllGame"));
        Run("click Watch");
        Assert.Equal(1, Pref("AllGame"));
        Assert.Equal(1, Pref("removeads"));
        Assert.Equal(1, Pref("Car_5"));
    }

    [Fact]
    public void C6_NoVideoLoadedSaysSo()
    {
        // With an empty rewarded unit id no video loads, so WatchVideo hides, and the panel
        // reports no ad with Watch hidden.
        MediationSettings.rewardedAdUnitId = "";
        Run("click Play", "click Select", "click Next");
        Assert.False(Shown("WatchVideo"));
        Run("click UnlockAllCars");
        Assert.Equal("Sorry Video Ad Is Not Available..", Text("Message"));
        Assert.False(Shown("Watch"));
        MediationSettings.rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        // After the id is restored, closing and reopening the panel brings back the offer text and
        // the Watch button.
        Run("click Close", "click UnlockAllCars", "click Close", "click UnlockAllCars");
        Assert.Equal("Watch A Video To Unlock All Cars", Text("Message"));
        Assert.True(Shown("Watch"));
    }
}
