/*
 * Plays a timed intro. Start hides every piece and starts a coroutine that reveals them on a
 * schedule. The coroutine then sets the PlayerPrefs flags "fisrtplay" to 1 and "gamestart" to 0
 * and loads build scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class IntroAnimManager : MonoBehaviour {
	public GameObject image1;
	public GameObject image2;
	public GameObject message;
	public GameObject reply;
	public GameObject phone;
	public GameObject phoneRing;
	public GameObject text1;
	public GameObject text2;
	public GameObject musicAd;

	void Awake(){
		// musicAd is hidden in Awake, before Start runs the rest of the setup.
		musicAd.SetActive (false);

		
	}
	// Use this for initialization
	void Start () {
		image1.SetActive (false);
		image2.SetActive (false);
		message.SetActive (false);
		reply.SetActive (false);
		phone.SetActive (false);
		phoneRing.SetActive (false);
		text1.SetActive (false);
		text2.SetActive (false);
		StartCoroutine("PlayIntroAnimation");
	}

	/// <summary>
	/// The waits add up to 2+3+5+2+1+1+4+1.5 = 19.5 seconds before the scene load; the phone and
	/// its ring are hidden when image2 appears at 10 seconds.
	/// </summary>
	IEnumerator PlayIntroAnimation(){
		yield return new WaitForSeconds (2f);
		image1.SetActive (true);
		phone.SetActive (true);
		yield return new WaitForSeconds (3f);
		phoneRing.SetActive (true);
		yield return new WaitForSeconds (5f);
		image2.SetActive (true);
		phoneRing.SetActive (false);
		phone.SetActive (false);
		yield return new WaitForSeconds (2f);
			message.SetActive (true);
		yield return new WaitForSeconds (1f);
		text1.SetActive (true);
		yield return new WaitForSeconds (1f);
		text2.SetActive (true);
		yield return new WaitForSeconds (4f);
		reply.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		PlayerPrefs.SetInt ("fisrtplay", 1);
		PlayerPrefs.SetInt("gamestart",0);
		SceneManager.LoadSceneAsync (0);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
