// Stand-in for the ad network: no ad is fetched. An interstitial request loads one; showing it
// counts it and uses it up.
public static class AdsVideoController
{
    public static bool loaded;
    public static int shown;

    public static void RequestInterstitial() => loaded = true;

    public static void ShowAdFull()
    {
        if (!loaded) return;
        shown++;
        loaded = false;
    }
}
