using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton kept across scene loads; a copy made when its scene loads again destroys itself.
/// Start brings up both Vungle and AppLovin.
/// </summary>
public class VungleAdsManager : MonoBehaviour
{
    public static VungleAdsManager instance;

    // Android
    private string androidAppID = "YOUR_VUNGLE_APP_ID";
    private string placementID = "YOUR_VUNGLE_PLACEMENT_DEFAULT";
    /// <summary>
    /// The keys are the placement IDs passed to Vungle.init. The bool values are never read here.
    /// </summary>
    private Dictionary<string, bool> placements = new Dictionary<string, bool>() {
        { "YOUR_VUNGLE_PLACEMENT_DEFAULT", false },
		{ "YOUR_VUNGLE_PLACEMENT_1", false },
		{ "YOUR_VUNGLE_PLACEMENT_2", false }
	};

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        // Must run before onPlayAd or onLoadAd, which index placementIdList[0]; until then the
        // list is null. Both use the first key in dictionary enumeration order.
        placementIdList = new List<string>(placements.Keys);
        onInitializing();
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
    }



    private void Update()
    {

    }



    /// <summary>
    /// Vungle is paused and resumed together with the application.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }

    /**
	* Event handlers
	* @desc Below methods demonstrate how to set and use Vungle event handlers
	*/
    private void initializeEventHandlers()
    {
        // Event handler for when an ad plays
        Vungle.onAdStartedEvent += (placementID) =>
        {
            DebugLog("Ad " + placementID + " is starting!  Pause your game " +
                " animation or sound here.");
        };

        // Event handler for when an ad finishes
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {
            DebugLog("Ad finished - placementID " + placementID +
                ", was call to action clicked:" + args.WasCallToActionClicked +
                ", is completed view:" + args.IsCompletedView);
        };

        // Event handler for when an the status for a placement changes
        Vungle.adPlayableEvent += (placementID, adPlayable) =>
        {
        };

        // Event handler for debug messages
        Vungle.onLogEvent += (log) =>
        {
            DebugLog("Log: " + log);
        };

        // Event handler for when the SDK has initialized successfully
        Vungle.onInitializeEvent += () =>
        {
            adInited = true;
            DebugLog("SDK initialized");
        };
    }

    /**
	* Initialize method for Android
	*/
    private void onInitializing()
    {
        DebugLog("Initializing the Vungle SDK");
        // THIS CHUNK OF CODE IS REQUIRED FOR VUNGLE TO INITIALIZE
        string[] placementsArray = new string[placements.Keys.Count];
        placements.Keys.CopyTo(placementsArray, 0);
        // Actually init the SDK
        Vungle.init(androidAppID, placementsArray);
        // Handlers are attached after init is requested. adInited turns true only when
        // onInitializeEvent fires.
        initializeEventHandlers();

        DebugLog("*******");
    }



    bool adInited;
    public void onPlayAd()
    {
            Vungle.playAd(placementIdList[0]);
        Debug.Log("Vungle Ads");
    }

    public void onLoadAd()
    {
        Vungle.loadAd(placementIdList[0]);
    }

    /**
	* Utility methods
	*/
    void DebugLog(String message)
    {
        // DateTime.Today has a midnight time part, so the stamp carries only the date.
        Debug.Log("VungleUnitySample " + DateTime.Today + ": " + message);
    }

    List<string> placementIdList;
}
