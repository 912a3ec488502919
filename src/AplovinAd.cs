/*
 * Runs an AppLovin rewarded-video "continue" offer. Start initialises the SDK, registers
 * onAppLovinEventReceived as the listener, and polls once a second to preload an ad whenever none
 * is ready. TriggerSpecfic shows the continue panel and gives the player four seconds before the
 * game ends through GuiManager. Adbutton cancels that countdown and plays the ad if one is ready,
 * or else asks for a load. Health is restored through watchVideotoRevive both after a one-second
 * delay and on reward events. On Android, events are echoed as toasts built through JNI on the
 * activity's UI thread.
 */
using UnityEngine;

public class AplovinAd : MonoBehaviour {
	public static AplovinAd  instance;
	private bool IsPreloadingRewardedVideo = false;
	public GameObject continuePanel;
	void Start()
	{
		// Only the first component to start becomes instance, but a later copy still initialises
		// the SDK and starts its own polling.
		if (instance == null) {
			instance = this;
		}
		AppLovin.InitializeSdk ();
		AppLovin.SetUnityAdListener ("onAppLovinEventReceived");
		AppLovin.SetRewardedVideoUsername ("demo_user");
		// Polls after one second and then every second, so a consumed or failed ad is requested
		// again within about a second.
		InvokeRepeating ("afteragain", 1, 1);
	}
	void afteragain()
	{
		if (!AppLovin.IsIncentInterstitialReady())
		{
			AppLovin.PreloadInterstitial();
			AppLovin.LoadRewardedInterstitial();
		}
	}

	void Update()
	{
	}
	public void TriggerSpecfic()
	{
		continuePanel.SetActive (true);
		// Stoped is the default outcome if the ad button is not used within four seconds.
		Invoke ("Stoped", 4f);
	}
	public void Stoped()
	{
		continuePanel.SetActive (false);
		GuiManager.instance.OnGameOver ();
	}
public void Adbutton()
    {
        Debug.Log("should show reward");
        if (AppLovin.IsIncentInterstitialReady())
        {
            // Cancels the Stoped countdown; the afteragain polling goes on.
            CancelInvoke("Stoped");

            // No load is awaited any more, so later LOADED or LOADFAILED events are ignored.
            IsPreloadingRewardedVideo = false;

        continuePanel.SetActive(false);
        


            AppLovin.ShowRewardedInterstitial();

            Time.timeScale = 1;
        // This revive runs one second after the ad is requested, whether or not a reward event
        // arrives.
        Invoke("watchVideotoRevive", 1f);
        }
        else
        {
            Debug.Log("sorry your video cannot be loaded at this moment");
            // The flag stays set until the next LOADED or LOADFAILED event clears it in
            // onAppLovinEventReceived.
            IsPreloadingRewardedVideo = true;

            AppLovin.LoadRewardedInterstitial(null);
        }
    }

	public void watchVideotoRevive()
	{
		// A revive sets health to a fixed 80 rather than adding to it, so calling it twice has the
		// same effect as once.
		PlayerHealth.instance.playerHealth = 80;

		PlayerHealth.instance.onced = false;
	}




	public void  onAppLovinEventReceived(string ev)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			showToastOnUiThread ("onAppLovinEventReceived fun");
		}
		// Any event containing REWARD stops here; only the two exact strings below revive, and
		// such events never reach the preload branch.
		if ( ev.Contains( "REWARD" ) )
		{
			if ( ev.Equals( "REWARDAPPROVED" ) )
			{
				
				watchVideotoRevive ();

				if (Application.platform == RuntimePlatform.Android)
				{
					showToastOnUiThread ("RewardAproved");
				}

			}

			if ( ev.Equals( "REWARDAPPROVEDINFO" ) )
			{
				watchVideotoRevive ();

				if (Application.platform == RuntimePlatform.Android)
				{
					showToastOnUiThread ("REWARDAPPROVEDINFO");
				}
			}
		}
		else if( IsPreloadingRewardedVideo )
		{
			if( ev.Equals( "LOADED" ) || ev.Equals( "LOADFAILED" ))
			{

				if (Application.platform == RuntimePlatform.Android)
				{
					showToastOnUiThread ("LOADFAILED + LOADED");
				}
				IsPreloadingRewardedVideo = false;
			}
		}
	}

	string toastString;
	AndroidJavaObject currentActivity;
	/// <summary>
	/// The message and activity are kept in fields because the AndroidJavaRunnable passed to
	/// runOnUiThread takes no arguments; a second call before the first runnable runs replaces the
	/// message.
	/// </summary>
	void showToastOnUiThread(string toastString)
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		this.toastString = toastString;
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
	}
	void showToast()
	{
		Debug.Log("Running on UI thread");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
		toast.Call("show");
	}
}
