/*
 * Runs the game-over screen. On start it hides the rectangle ad, hides the remove-ads button if
 * that flag is set and shows the vehicle picked by CarID. It then reads the "GameOver" result
 * string from PlayerPrefs to choose the banner sprite, the buttons, the ads and the analytics
 * event. A completed level may unlock the next one and counts toward the rate-us dialog. The
 * button handlers either load the main menu or reload the scene one build index below this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameOver : MonoBehaviour
{
    public GameObject removeads, restart2, rateUsDialog;
    /// <summary>
    /// Indexed directly by the saved CarID, so there must be an entry for every CarID the game can
    /// store.
    /// </summary>
    public List<GameObject> vehicles;
    /// <summary>
    /// Set in Awake to the most recently awakened instance. Nothing here clears it.
    /// </summary>
    public static GameOver Instance;

    void Awake()
    {
        Instance = this;

    }
    // Use this for initialization
    void Start()
    {

		AdsPlugin.Instance.hideRectangleAd();

		if (PlayerPrefs.GetInt("removeads") == 1)
        {
            removeads.SetActive(false);
        }
        // A CarID at or beyond vehicles.Count throws here, which stops Start before GameStatus and
        // the time-scale reset run.
        vehicles[PlayerPrefs.GetInt("CarID")].gameObject.SetActive(true);
        GameStatus();
        // Time.timeScale is global and carries across scene loads, so it is put back to normal
        // speed here.
        Time.timeScale = 1;
    }

    void  GameStatus()
    {
        Debug.Log(PlayerPrefs.GetString("GameOver"));
        
        // Each keyword is tested with Contains in this order, so a string matching several takes
        // the first branch. A string matching none leaves the default banner and fires no ads or
        // analytics.
        if (PlayerPrefs.GetString("GameOver").Contains("LevelComplete")) 
		{
            // Unlocks only when the finished level is the newest unlocked one, so replaying an
            // older level never skips ahead; e.g. LevelID 4 with UnlockedLevel 4 gives 5. Level 10 is the last.
            if (PlayerPrefs.GetInt("LevelID") == PlayerPrefs.GetInt("UnlockedLevel") && PlayerPrefs.GetInt("UnlockedLevel") < 10)
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/LevelComplete");
            // Level 10 has no next level, so Home moves onto Next's spot and Next is hidden, the
            // same layout the failure branches use.
            if (PlayerPrefs.GetInt("LevelID") == 10)
            {
                GameObject.Find("Home").GetComponent<RectTransform>().position = GameObject.Find("Next").GetComponent<RectTransform>().position;
                GameObject.Find("Next").SetActive(false);
            }
            // CallRU counts completions: 0 becomes 1, otherwise it is increased by one. At 3
            // CallRateUs may reset it to 0. Once RateUs is 1 the count passes 3 and the dialog is
            // not offered again.
            if (PlayerPrefs.GetInt("CallRU") == 0)
            {
                PlayerPrefs.SetInt("CallRU", 1);
            }
            else
            {
                PlayerPrefs.SetInt("CallRU", PlayerPrefs.GetInt("CallRU") + 1);
            }
            if (PlayerPrefs.GetInt("CallRU") == 3)
            {
                CallRateUs();
            }



			// The empty catch drops any exception from the ad calls, so the analytics event below
			// is still sent.
			try
			{
				AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.TopLeft);

				AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
			}
			catch
			{
				
			}

			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete , "Level_" + PlayerPrefs.GetInt("LevelID").ToString() + "_is_Completed" );

		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Time'sUp"))
        {
            GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Time'sUp");

            GameObject.Find("Home").GetComponent<RectTransform>().position = GameObject.Find("Next").GetComponent<RectTransform>().position;

            GameObject.Find("Next").SetActive(false);

          	try
			{
                // Failure branches show the interstitial before requesting the rectangle ad, the
                // reverse of the completion order.
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.TopLeft);
			}
			catch
			{
				
			}

			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail , "Level_" + PlayerPrefs.GetInt("LevelID").ToString() + "_is_Failed" );

		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Crashed"))
        {
            GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Crashed");

            GameObject.Find("Home").GetComponent<RectTransform>().position = GameObject.Find("Next").GetComponent<RectTransform>().position;

            GameObject.Find("Next").SetActive(false);

          	try
			{
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.TopLeft);
			}
			catch
			{
				
			}

			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail , "Level_" + PlayerPrefs.GetInt("LevelID").ToString() + "_is_Failed" );

        }
		else if (PlayerPrefs.GetString("GameOver").Contains("Violation1"))
        {
            // Violation banners are enlarged to 1.25. Nothing in this class sets the scale back.
            GameObject.Find("Tag").GetComponent<RectTransform>().localScale = new Vector3(1.25f, 1.25f, 1.25f);

            GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Violation1");

            GameObject.Find("Home").GetComponent<RectTransform>().position = GameObject.Find("Next").GetComponent<RectTransform>().position;

            GameObject.Find("Next").SetActive(false);

          	try
			{
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.TopLeft);
			}
			catch
			{
				
			}


			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail , "Level_" + PlayerPrefs.GetInt("LevelID").ToString() + "_is_Failed" );

		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Violation2"))
        {
            GameObject.Find("Tag").GetComponent<RectTransform>().localScale = new Vector3(1.25f, 1.25f, 1.25f);

            GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Violation2");

            GameObject.Find("Home").GetComponent<RectTransform>().position = GameObject.Find("Next").GetComponent<RectTransform>().position;

            GameObject.Find("Next").SetActive(false);

          	try
			{
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                AdsPlugin.Instance.requestRectangleAd (GoogleMobileAds.Api.AdPosition.TopLeft);
			}
			catch
			{
				
			}

			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail , "Level_" + PlayerPrefs.GetInt("LevelID").ToString() + "_is_Failed" );

        }
    }

    public void OnHome()
    {
        Application.LoadLevel("MainMenu");
    }
    public void OnRestart()
    {
        // Loads by build index, one below the current scene.
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnNext()
    {
        // LevelID is raised with no upper check. Only hiding Next on level 10 keeps it from going
        // past the last level.
        PlayerPrefs.SetInt("LevelID",PlayerPrefs.GetInt("LevelID")+1);
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnFeedback()
    {
        rateUsDialog.SetActive(false);
    }

    public void OnReview()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        rateUsDialog.SetActive(false);
        AGameUtils.rateUsLink();
    }

    public void OnCross()
    {
        rateUsDialog.SetActive(false);
    }

    /// <summary>
    /// The counter is reset only when the dialog actually opens.
    /// </summary>
    void CallRateUs()
    {
        if (PlayerPrefs.GetInt("RateUs") == 0)
        {
            rateUsDialog.SetActive(true);
            PlayerPrefs.SetInt("CallRU",0);
        }

    }

    public void RemoveAds() {
        PlayerPrefs.SetInt("removeads", 1);
        removeads.SetActive(false);
        // Saved at once so the flag persists, and Start hides the button on later visits.
        PlayerPrefs.Save();
    }

}
