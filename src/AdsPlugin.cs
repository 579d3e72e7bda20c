using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AdColony;
using GoogleMobileAds.Api.Mediation.AppLovin;
using GoogleMobileAds.Api.Mediation.Chartboost;
using GoogleMobileAds.Api.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.IronSource;
using GoogleMobileAds.Api.Mediation.Vungle;
using UnityEngine;

/// <summary>
/// Persistent ad manager for banner, rectangle, interstitial and rewarded video ads. It keeps one
/// ad object per ad unit id.
/// </summary>
public class AdsPlugin : MonoBehaviour
{

    private static AdsPlugin _instance;

    // Banner plugin dictionary
    private static Dictionary<string, BannerView> _bannerPluginsDict = new Dictionary<string, BannerView>();
    // INterstitial plugin dictionary
    private static Dictionary<string, InterstitialAd> _interstitialPluginsDict = new Dictionary<string, InterstitialAd>();

    /// <summary>
    /// PlayerPrefs key. A value of 1 stops banner and interstitial requests and shows. Rewarded
    /// video does not read it.
    /// </summary>
    public static string _RemoveAdPrefs = "removeads";
    public static bool bannerShouldHide = false;
    private RewardBasedVideoAd rewardedAd;
    /// <summary>
    /// Invoked once per rewarded video closed after earning its reward. It is called without a null
    /// check, so it needs a subscriber by then.
    /// </summary>
    public Action onCompleteRewardedVideo;

    /// <summary>
    /// Set by the reward event and read on close, so the reward is granted only after the video is
    /// dismissed.
    /// </summary>
    private bool _IsRewardedComplete;
    /// <summary>
    /// Ad unit of the last interstitial shown, reloaded when that ad closes.
    /// </summary>
    private string _shownInterstitialId;
    private AdsPlugin()
    {

    }

    // Awake function from Unity's MonoBehavior
    public void Awake()
    {
        // The first instance survives scene loads. Later copies destroy themselves so ads are not
        // managed twice.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            initiliazePlugin(MediationSettings.userConsent);
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
        _IsRewardedComplete = false;
    }

    /// <summary>
    /// Falls back to a scene search when no Awake has set the instance yet, e.g. when another
    /// script's Awake asks first.
    /// </summary>
    public static AdsPlugin Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsPlugin>();
                //DontDestroyOnLoad on first instance found
                if (_instance && _instance.gameObject)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

	
    /// <summary>
    /// Must run before any rewarded request. Until then rewardedAd is null, requests are skipped
    /// and rewardedAvailable dereferences null.
    /// </summary>
    public void initiliazePlugin(bool userConsent)
    {
        
        // The storage permission prompt starts before the ad SDKs.
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
        
        // Stored first because every later CreateAdRequest reads it.
        MediationSettings.userConsent = userConsent;
        MobileAds.SetiOSAppPauseOnBackground(true);

        MobileAds.Initialize(MediationSettings.applicationId);

        // Initialize rewarded video to listen for reward events.
        initializeRewardedVideo();

        // AppLovin initialize
        AppLovin.Initialize();
        // AppLovin set consent information
        AppLovin.SetHasUserConsent(userConsent);

        // Set Chartboost mediation consent
        Chartboost.RestrictDataCollection(!userConsent);

        // UnityAds consent
        UnityAds.SetGDPRConsentMetaData(userConsent);

        // Ironsource initialize with GDPR settings
        IronSource.SetConsent(userConsent);

        Debug.Log("initiliazePlugin with consent: " + userConsent);
    }

    // Create Ad request
    private AdRequest CreateAdRequest()
    {
        // Each request passes consent to AdColony ("1" when consent is given, "0" otherwise) and
        // as an npa extra, "1" (non-personalised ads) only when it is not given.
        AdColonyMediationExtras adColonyMediationExtras =
          new AdColonyMediationExtras();
        adColonyMediationExtras.SetGDPRRequired(true);
        adColonyMediationExtras.SetGDPRConsentString(MediationSettings.userConsent ? "1" : "0");
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .AddKeyword("game")
              .AddMediationExtras(adColonyMediationExtras)
              .AddExtra("npa", MediationSettings.userConsent ? "0" : "1")
              .Build();
    }

    // Calling this function will return a BannerView object to the caller for further manipulation of Ad
    // Call this for creating banner of allowed sizes
    private BannerView createBannerAd(string adUnitId, AdSize size, AdPosition position)
    {
        BannerView bannerView = new BannerView(adUnitId, size, position);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        return bannerView;
    }

    /**
       Call this function to request a banner ad based on the supplied parameters
    **/
    private void requestBannerAd(string adUnitId, AdSize adSize, AdPosition position)
    {
        // Only one banner per ad unit is created. Repeat requests are ignored until it is
        // destroyed, so the first call fixes size and position.
        if ((PlayerPrefs.GetInt(_RemoveAdPrefs, 0) != 1) &&
        !_bannerPluginsDict.ContainsKey(adUnitId))
        {
            BannerView _bannerPlugin = createBannerAd(adUnitId, adSize, position);

            // Load a banner ad.
            _bannerPlugin.LoadAd(CreateAdRequest());

            // Add to dictonary so as to use it to show/hide later from game
            _bannerPluginsDict.Add(adUnitId, _bannerPlugin);
        }
    }

    /**
    Call this to request banner ad with previously initialized MediationSettings.
    **/
    public void requestBannerAd()
    {
        requestBannerAd(MediationSettings.bannerAdUnitId, MediationSettings.bannerSize, MediationSettings.bannerPosition);
    }

    /**
        Call this function to show banner ad with the specified adUnitId
    **/
    private void showBannerAd(string adUnitId)
    {
        // Shows only a banner requested earlier. With ads removed, nothing is shown.
        if ((PlayerPrefs.GetInt(_RemoveAdPrefs, 0) != 1) &&
            _bannerPluginsDict.ContainsKey(adUnitId))
        {
            BannerView temp;
            _bannerPluginsDict.TryGetValue(adUnitId, out temp);

            if (temp != null)
            {
                temp.Show();
            }

        }
    }

    /**
        Call this to show default banner ad.
    **/
    public void showBannerAd()
    {
        showBannerAd(MediationSettings.bannerAdUnitId);
    }

    /**
        Hide's banner ad for the given adUnitId
    **/
    private void hideBannerAd(string adUnitId)
    {
        Debug.Log("hideBanner called");
        if ((PlayerPrefs.GetInt(_RemoveAdPrefs, 0) != 1) &&
            _bannerPluginsDict.ContainsKey(adUnitId))
        {
            BannerView temp;
            _bannerPluginsDict.TryGetValue(adUnitId, out temp);

            if (temp != null)
            {
                temp.Hide();
            }

        }
    }

    /**
        Call this to hide default banner ad.
    **/
    public void hideBannerAd()
    {
        hideBannerAd(MediationSettings.bannerAdUnitId);
    }

    /**
        Destroys banner ad for the given adUnitId
    **/
    private void destroyBannerAd(string adUnitId)
    {
        // Destroying ignores removeAds, so it also clears banners created before ads were removed.
        if (_bannerPluginsDict.ContainsKey(adUnitId))
        {
            BannerView temp;
            _bannerPluginsDict.TryGetValue(adUnitId, out temp);

            if (temp != null)
            {
                temp.Destroy();
                // Removing the key lets a later request create a fresh banner.
                _bannerPluginsDict.Remove(adUnitId);
                temp = null;
            }
        }

    }

    /**
       Call this to destroy default banner ad.
   **/
    public void destroyBannerAd()
    {
        destroyBannerAd(MediationSettings.bannerAdUnitId);
    }

    //For Medium Rectangle
    public void requestRectangleAd(AdPosition position)
    {
        requestBannerAd(MediationSettings.rectangleAdUnitId, AdSize.MediumRectangle, position);
    }

    /**
       Call this to show Rectangle ad.
    **/
    public void showRectangleAd()
    {
        showBannerAd(MediationSettings.rectangleAdUnitId);
    }

    /**
       Call this to hide Rectangle ad.
    **/
    public void hideRectangleAd()
    {
        hideBannerAd(MediationSettings.rectangleAdUnitId);
    }

    /**
       Call this to destroy Rectangle ad.
   **/
    public void destroyRectangleAd()
    {
        destroyBannerAd(MediationSettings.rectangleAdUnitId);
    }

    /*
        Calling this function will return a InterstitialAd object to the caller for further manipulation of Ad
    */
    private InterstitialAd createInterstitialAd(string adUnitId)
    {
        InterstitialAd _interstialPlugin = new InterstitialAd(adUnitId);
        _interstialPlugin.OnAdLoaded += HandleInterstitialLoaded;
        _interstialPlugin.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        _interstialPlugin.OnAdOpening += HandleInterstitialOpened;
        _interstialPlugin.OnAdClosed += HandleInterstitialClosed;
        _interstialPlugin.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        Debug.Log("createInterstitialAd() with adUnit: " + adUnitId);

        return _interstialPlugin;
    }

    /*
        Call this function to request an interstitial ad based on the supplied adUnitId
    */
    public void requestInterstitialAd(string adUnitId)
    {

        // First check if users have paid to remove ads
        // If so, then no need to show ads, hence no need to request ads too.
        if (PlayerPrefs.GetInt(_RemoveAdPrefs, 0) != 1)
        {
            // An ad that is loaded or still loading is kept. Only one that is neither is destroyed
            // and replaced.
            if (_interstitialPluginsDict.ContainsKey(adUnitId))
            {
                InterstitialAd interAd;
                _interstitialPluginsDict.TryGetValue(adUnitId, out interAd);

                if (interAd != null)
                {
                    // This will help keeping a still loading ad alive
                    Debug.Log("requestInterstitialAd(): isLoading " + interAd.IsLoading());
                    Debug.Log("requestInterstitialAd(): isLoaded " + interAd.IsLoaded());
                    if (interAd.IsLoaded() || interAd.IsLoading())
                    {
                        return;
                    }
                    // Destroy previously created Interstitial
                    // as it was not loaded
                    destroyInterstitialAd(adUnitId);

                }
            }


            // Create new instance of InterstitialAd
            Debug.Log("requestInterstitialAd(): with AdUnit: " + adUnitId);
            InterstitialAd _interAdPlugin = createInterstitialAd(adUnitId);
            _interAdPlugin.LoadAd(CreateAdRequest());
            // Added only after any old entry was removed, since Add throws on a duplicate key.
            _interstitialPluginsDict.Add(adUnitId, _interAdPlugin);
        }
    }

    /**
        Call this function to show interstitial ad with supplied adUnitId.
    **/
    public void showInterstitialAd(string adUnitId)
    {
        // An ad that is still loading is shown by a coroutine once ready. If that load fails,
        // nothing is shown.
        if ((PlayerPrefs.GetInt(_RemoveAdPrefs, 0) != 1) &&
            _interstitialPluginsDict.ContainsKey(adUnitId))
        {
            InterstitialAd _ad;
            _interstitialPluginsDict.TryGetValue(adUnitId, out _ad);
            if (_ad != null)
            {
                if (_ad.IsLoaded())
                {
                    // Remembered so the closed handler requests the next ad for the same unit.
                    _shownInterstitialId = adUnitId;
                    _ad.Show();
                }
                else
                {
                    print("Interstitial video ad is not ready yet");
                    if(_ad.IsLoading())
                    {
                        StartCoroutine(waitAdToLoad(_ad ,adUnitId));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds while loading, then shows the ad only if the load succeeded.
    /// </summary>
    IEnumerator waitAdToLoad(InterstitialAd temp , string Id)
    {
        while (temp.IsLoading())
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (temp.IsLoaded())
        {
            _shownInterstitialId = Id;
            temp.Show();
        }
        yield return new WaitForSeconds(0f);
    }

    /*
        Destroy's already created interstitial ad for a specified adUnitId
     */
    public void destroyInterstitialAd(string adUnitId)
    {
        if (_interstitialPluginsDict.ContainsKey(adUnitId))
        {
            InterstitialAd _ad;
            _interstitialPluginsDict.TryGetValue(adUnitId, out _ad);

            if (_ad != null)
            {
                _ad.Destroy();
                _interstitialPluginsDict.Remove(adUnitId);
                _ad = null;
            }
        }
    }

    /// <summary>  
    /// Gets called from initiliazePlugin to initialize RewardedVideo Event. 
    /// </summary>  
    public void initializeRewardedVideo()
    {
        // RewardBasedVideoAd is one shared instance. Each call attaches another copy of every
        // handler.
        this.rewardedAd = RewardBasedVideoAd.Instance;
        this.rewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        this.rewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this.rewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
        this.rewardedAd.OnAdStarted += HandleRewardBasedVideoStarted;
        this.rewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>  
    /// Request RewardedVideo Ad. 
    /// </summary>  
    public void requestRewardedVideo(string adUnitID)
    {
        // Skipped before initializeRewardedVideo and while a video is loaded or loading, so
        // repeated calls start at most one load.
        if (this.rewardedAd != null)
        {
            // This will help keeping a still loading ad alive
            Debug.Log("requestRewardedVideo(): isLoading " + rewardedAd.IsLoading());
            Debug.Log("requestRewardedVideo(): isLoaded " + rewardedAd.IsLoaded());
            if (rewardedAd.IsLoaded() || rewardedAd.IsLoading())
            {
                return;
            }

            rewardedAd.LoadAd(CreateAdRequest(), adUnitID);
        }
    }

    // Check rewarded Video availablity 
    public bool rewardedAvailable()
    {
        // Requires initializeRewardedVideo to have run, since rewardedAd is null before that.
        return this.rewardedAd.IsLoaded();
    }

    /// <summary>  
    /// Shows RewardedVideo only if its successfully loaded by earlier 'request' technique. 
    /// </summary>  
    public void showRewardedVideo()
    {

        if (this.rewardedAd != null)
        {
            if (rewardedAd.IsLoaded())
            {
                // Cleared before showing so a reward from an earlier video cannot carry over.
                _IsRewardedComplete = false; // Set dafult value.
                rewardedAd.Show();

            }
            else
            {
                print("Reward based video ad is not ready yet");

            }
        }
    }

    // Tags: Events: Banner

    /**
        Called when an ad request has successfully loaded.
        References Google Ads
    **/
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    /**
      Called when an ad request failed to load.
      References Google Ads
  **/
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    /**
       Called when an ad is clicked.
       References Google Ads
    **/
    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    /**
        Called when the user is about to return to the application after clicking on an ad.
        References Google Ads
    **/
    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    /*
        Called when the ad click caused the user to leave the application.
        References Google Ads
    */
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    // Mark: Interstitial Ad Events
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");

    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Reloads the interstitial just shown, using the unit saved when it was shown.
        requestInterstitialAd(_shownInterstitialId);
        print("HandleInterstitialClosed event received");

    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    // Mark: Rewarded Video Ad Events
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        // The reward is granted on close rather than on the reward event, so game code runs after
        // the ad is gone. Clearing the flag means one video grants once.
        if (_IsRewardedComplete)
        {
            onCompleteRewardedVideo();
            _IsRewardedComplete = false;
        }

        // Request new RewardedVideo
        requestRewardedVideo(MediationSettings.rewardedAdUnitId);

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        // Amount and type are only logged. Every reward triggers the same onCompleteRewardedVideo.
        _IsRewardedComplete = true;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

}
