/*
 * Tracks level progress. The active scene's build index picks a kill target from levelKills, and
 * the game reports completion to GuiManager once that target is used up. "LevelId" holds the
 * chosen level and "unlockedlevel" holds how far the player has unlocked, which also sets which
 * menu buttons are usable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;
public class LevelManager : MonoBehaviour {
	private static LevelManager Instance;
	public int currentlevelNo;
	public int currentlevelIndex;
	public int[] levelKills;
	public int currentLevelKills;
	public Button[] levelButtons;
	public bool onceFlag;
	public static LevelManager instance {
		get {
			return Instance;
		}
	}
	void Awake (){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		onceFlag = true;
		currentlevelIndex= SceneManager.GetActiveScene ().buildIndex;
		if (currentlevelIndex != 0) {
			// Build index 1 uses levelKills[0]; index 0 has no kill target.
			currentLevelKills = levelKills[currentlevelIndex-1];
		}
		ResetLevelButtons ();
	}
	
	// Update is called once per frame
	void Update () {
		// Fires every frame while the condition holds, not just once.
		if (currentLevelKills <= 0 && currentlevelIndex!=0) {
			Debug.Log ("OnLevelCompleteDM");
			GuiManager.instance.OnLevelCompleteDM();
		}
	
	}
	public void LoadLevel(int levelNo)
	{
		SoundManager.instance.ButtonAudioSource.Play ();
		currentlevelNo = levelNo;
		PlayerPrefs.SetInt ("LevelId", levelNo - 1);
	FirebaseAnalytics.LogEvent ("loadlevel", "percent1", 2.4f);
		
		GuiManager.instance.SetUiPanels (12);
		GuiManager.instance.SetDescriptionPanels (levelNo - 1);
		if (Admob_With_Analytics.instance) {
			Admob_With_Analytics.instance.RequestInterstitial();
		}
	}

	public void StartLevel()
	{
		// LevelId 15 loads "GamePlay", 71 loads "GamePlay 1", and every other level loads "01".
		if (PlayerPrefs.GetInt("LevelId") == 15) {
			SceneManager.LoadScene ("GamePlay"); 
		} else if (PlayerPrefs.GetInt ("LevelId") == 71) {
			SceneManager.LoadScene ("GamePlay 1"); 
		} else {
			SceneManager.LoadScene("01");
		}
	}

	public void LevelUnlocking()
	{
	
		// With unlockedlevel 2, playing build index 3 raises it to 3; onceFlag stops a second
		// raise within the same scene.
		if (SceneManager.GetActiveScene ().buildIndex == PlayerPrefs.GetInt ("unlockedlevel") + 1 && onceFlag) {
			Debug.Log ("LevelUnlocked");
			PlayerPrefs.SetInt ("unlockedlevel", PlayerPrefs.GetInt ("unlockedlevel") + 1);
			ResetLevelButtons ();
			onceFlag=false;
		}
	}
	public void ResetLevelButtons()
	{
		
		for (int i=0;i < levelButtons.Length;i++) 
		{
			// unlockedlevel 2 makes buttons 0, 1 and 2 usable and disables the rest.
			if (i <= PlayerPrefs.GetInt ("unlockedlevel")) {
				levelButtons [i].interactable = true;
			}
			else {
				levelButtons [i].interactable = false;
			}
		}
	}

}
