// Stand-in for the Google Mobile Ads SDK (the ad service): no network. An ad unit id that is not empty loads
// at once, an empty one fails, and so does every load while NO_AD_FILL is 1 (no network); a load prints the
// request's extras; a banner view shows once loaded; showing an ad prints it and raises the events a person's
// view of it would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static bool pauseOnBackground;
        public static void SetiOSAppPauseOnBackground(bool pause) { pauseOnBackground = pause; }
        /// <summary>
        /// This stub only logs the app id, while the real call starts the SDK.
        /// </summary>
        public static void Initialize(string appId) { Debug.Log("MobileAds.Initialize " + appId); }
    }

    public enum AdPosition { Top, TopLeft, BottomRight }

    public class AdSize
    {
        public string name;
        public static AdSize SmartBanner { get { return new AdSize { name = "SmartBanner" }; } }
        public static AdSize MediumRectangle { get { return new AdSize { name = "MediumRectangle" }; } }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class MediationExtras
    {
        public Dictionary<string, string> Extras = new Dictionary<string, string>();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public List<string> TestDevices = new List<string>();
        public List<string> Keywords = new List<string>();
        public List<MediationExtras> MediationExtras = new List<MediationExtras>();
        public Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder AddMediationExtras(MediationExtras extras) { request.MediationExtras.Add(extras); return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    /// <summary>What every ad format shares: the unit id, the load and the events.</summary>
    public class Ad
    {
        protected string adUnitId;
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>Prints the unit and the request's extras, what the service would be sent.</summary>
        protected void Load(string unit, AdRequest request)
        {
            adUnitId = unit;
            string extras = "";
            foreach (KeyValuePair<string, string> extra in request.Extras) extras += " " + extra.Key + "=" + extra.Value;
            Debug.Log(GetType().Name + " load " + unit + extras);
            bool noFill = Environment.GetEnvironmentVariable("NO_AD_FILL") == "1";
            // The load is decided, and its event raised, inside this call. The real SDK requests
            // the ad over the network and raises OnAdLoaded or OnAdFailedToLoad later, so a
            // handler added after LoadAd still hears it there but never here.
            loaded = !string.IsNullOrEmpty(unit) && !noFill;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = noFill ? "No fill" : "No ad unit id" });
        }

        public bool IsLoaded() { return loaded; }
        public bool IsLoading() { return false; }

        protected void Open()
        {
            Debug.Log(GetType().Name + " show " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        AdSize size;
        AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId, request);
            if (loaded) Show();
        }

        public void Show() { Print("show"); }
        public void Hide() { Print("hide"); }
        public void Destroy() { Print("destroy"); }
        /// <summary>
        /// Show, Hide and Destroy only print here, while the real ones change or remove the banner
        /// on screen.
        /// </summary>
        void Print(string what) { Debug.Log("BannerView " + what + " " + adUnitId + " " + size.name + " " + position); }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId, request); }

        public void Show()
        {
            // The real interstitial stays on screen until the person closes it. Here OnAdOpening
            // and OnAdClosed both fire within this one call.
            if (!loaded) return;
            Open();
            Close();
        }

        public void Destroy() { Debug.Log("InterstitialAd destroy " + adUnitId); }
    }

    public class RewardBasedVideoAd : Ad
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId, request); }

        /// <summary>The whole video is watched: the reward of the ad unit (one "coins") comes before
        /// the close.</summary>
        public void Show()
        {
            if (!loaded) return;
            Open();
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward type and amount are fixed in this stub, while the real SDK takes them
            // from the ad unit's settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            Close();
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.AdColony
{
    public class AdColonyMediationExtras : MediationExtras
    {
        public void SetGDPRRequired(bool required) { Extras["gdpr_required"] = required ? "1" : "0"; }
        public void SetGDPRConsentString(string consent) { Extras["gdpr_consent_string"] = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static bool initialized, hasUserConsent;
        public static void Initialize() { initialized = true; }
        public static void SetHasUserConsent(bool consent) { hasUserConsent = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.Chartboost
{
    public static class Chartboost
    {
        public static bool restrictDataCollection;
        public static void RestrictDataCollection(bool restrict) { restrictDataCollection = restrict; }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static bool gdprConsent;
        public static void SetGDPRConsentMetaData(bool consent) { gdprConsent = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.IronSource
{
    public static class IronSource
    {
        public static bool consent;
        public static void SetConsent(bool consent) { IronSource.consent = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    /// <summary>Named only by a using directive in AdsPlugin; nothing of it is called.</summary>
    public static class Vungle { }
}
