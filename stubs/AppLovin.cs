// Stand-in for the AppLovin ad SDK. No ads are fetched or shown: a rewarded ad is ready once one
// has been loaded and is used up when shown; no events are sent.
using UnityEngine;

public static class AppLovin
{
    internal static bool loaded;

    public static void InitializeSdk() => Debug.Log("AppLovin: SDK initialised");
    public static void SetUnityAdListener(string listener) { }
    public static void SetRewardedVideoUsername(string username) { }
    public static void PreloadInterstitial() { }
    public static void LoadRewardedInterstitial(string zoneId = null) => loaded = true;
    public static bool IsIncentInterstitialReady() => loaded;

    public static void ShowRewardedInterstitial()
    {
        Debug.Log("AppLovin: rewarded ad shown");
        loaded = false;
    }
}
