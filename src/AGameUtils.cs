using UnityEngine;

/// <summary>
/// Store links opened from the menus. Set these to the game's own store pages.
/// </summary>
public class AGameUtils
{
    public static string moreAppsUrl = "YOUR_MORE_APPS_LINK";
    public static string rateUsUrl = "YOUR_RATE_US_LINK";

    public static void moreAppsLink()
    {
        Application.OpenURL(moreAppsUrl);
    }

    public static void rateUsLink()
    {
        Application.OpenURL(rateUsUrl);
    }
}
