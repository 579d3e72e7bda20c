/*
 * Holds the shared, changeable ad configuration that the ads code reads: the app and ad unit
 * identifiers, the banner placement and size, and the user's consent flag.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class MediationSettings
{

    #region INITIALIZATION_VARIABLES
    // Default Configurations
    // These will be used as default configurations for your game across the codebase


    /*******************ADMOB********************/
    public static string  applicationId = "YOUR_ADMOB_APP_ID";

    public static string bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    public static string rectangleAdUnitId = "YOUR_RECTANGLE_AD_UNIT_ID";
    public static string interOnAppExitAdUnitId = string.Empty;
    public static string interOnSelectionAdUnitId = "YOUR_SELECTION_INTERSTITIAL_AD_UNIT_ID";
    public static string interOnGpEndAdUnitId = "YOUR_GAMEPLAY_END_INTERSTITIAL_AD_UNIT_ID";
    public static string interOnPauseAdUnitId = string.Empty;
    public static string rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";


    #region ORIENTED_VARIABLES
    public static AdPosition bannerPosition = AdPosition.Top;
    public static AdSize bannerSize = AdSize.SmartBanner;

    /// <summary>
    /// Read each time an ad request is built, so a change affects only later requests. While it
    /// stays false, requests ask for non-personalised ads.
    /// </summary>
    public static bool userConsent = false;

    #endregion

    #endregion
}
