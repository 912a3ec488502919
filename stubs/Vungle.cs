// Stand-in for the Vungle ad SDK. No ads are fetched or shown: playAd raises the started and
// finished events; init, load, pause and resume only keep their state.
using System;

public class AdFinishedEventArgs
{
    public bool WasCallToActionClicked;
    public bool IsCompletedView;
}

public static class Vungle
{
    public static Action<string> onAdStartedEvent;
    public static Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static Action<string, bool> adPlayableEvent;
    public static Action<string> onLogEvent;
    public static Action onInitializeEvent;

    public static string appId;
    public static string[] placements;
    public static string loadedPlacement;
    public static bool paused;

    public static void init(string appId, string[] placements) => (Vungle.appId, Vungle.placements) = (appId, placements);
    public static void onPause() => paused = true;
    public static void onResume() => paused = false;
    public static void loadAd(string placementId) => loadedPlacement = placementId;

    public static void playAd(string placementId)
    {
        onAdStartedEvent?.Invoke(placementId);
        onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true });
    }

    internal static void Clear()
    {
        onAdStartedEvent = onLogEvent = null;
        onAdFinishedEvent = null;
        adPlayableEvent = null;
        onInitializeEvent = null;
        appId = loadedPlacement = null;
        placements = null;
        paused = false;
    }
}
