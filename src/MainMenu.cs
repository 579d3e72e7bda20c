/*
 * Runs the main menu. Awake prepares ads and makes sure the "removeads" key exists, and Start
 * hides the purchase buttons already paid for. Escape opens an exit dialog that pauses play
 * through Time.timeScale until OnNo or OnYes. Purchases are written to PlayerPrefs and saved at
 * once.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject exitDialog;
    public GameObject removeads;
    public GameObject UnlockBtn;

    public static MainMenu Instance;

    void Awake()
    {
        Instance = this;

        #region Admob
        // Both interstitials are requested here so later scenes can show them; the rectangle ad is
        // removed and the banner is shown for the menu.
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
        AdsPlugin.Instance.requestBannerAd();

        AdsPlugin.Instance.hideRectangleAd();
        AdsPlugin.Instance.destroyRectangleAd();
        try
        {
            AdsPlugin.Instance.showBannerAd();
        }
        catch (System.Exception e) { }

        #endregion

        if (PlayerPrefs.HasKey("removeads"))
        {
            print("jjj");
        }
        else
        {
            // Seeds the flag with 0 so the key exists for later checks.
            PlayerPrefs.SetInt("removeads", 0);
        }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("removeads"))
        {
            if (PlayerPrefs.GetInt("removeads") == 1)
            {
                removeads.SetActive(false);
            }
        }

        if (PlayerPrefs.HasKey("AllGame"))
        {
            if (PlayerPrefs.GetInt("AllGame") == 1)
            {
                UnlockBtn.SetActive(false);
            }
        }

        // Time.timeScale is global and can still be 0 when this scene loads after a pause, so it
        // is restored here.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // This guard keeps repeated Escape presses from showing another ad while the dialog is
            // already open.
            if (!exitDialog.activeSelf)
            {
                try
                {
                    AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
                }
                catch (System.Exception e) { }
                exitDialog.SetActive(true);
                Time.timeScale = 0;
            }

        }
    }

    public void OnPlay()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void OnMoreApps()
    {
        AGameUtils.moreAppsLink();
    }

    public void OnYes()
    {
        Application.Quit();
    }

    public void OnNo()
    {
        exitDialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void RemoveAds()
    {
        PlayerPrefs.SetInt("removeads", 1);
        removeads.SetActive(false);
        PlayerPrefs.Save();
    }

    public void UnlockFullGame()
    {
        PlayerPrefs.SetInt("AllGame", 1);
        UnlockBtn.SetActive(false);
        // The full game includes ad removal, so RemoveAds sets and saves that flag too.
        RemoveAds();
        PlayerPrefs.Save();
    }
}
