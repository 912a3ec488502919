/*
 * Controls a destructible drum and five enemies scripted around it. Start stops the enemies' path
 * following and, half a second later, lets physics move the drum. Once drumStrength falls to zero
 * or below, Update runs a one-time reaction. EnemyKilledFirst, called from elsewhere, sets all
 * surviving enemies moving.
 */
using UnityEngine;

public class OilDrum : MonoBehaviour
{
	private static OilDrum Instance;

	public  static OilDrum instance {
		get { return Instance; }
	}
	void Awake(){
		Instance = this;
	}
	public int drumStrength;
	public GameObject fireParticles;
	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public GameObject Enemy4;
	public GameObject Enemy5;
	public bool onceFlag;

	void Start ()
	{
		// All five enemies must be assigned here, as Start reads each one without checking.
		Enemy1.gameObject.GetComponent <FollowPath> ().enabled = false;
		Enemy2.gameObject.GetComponent <FollowPath> ().enabled = false;
		Enemy3.gameObject.GetComponent <FollowPath> ().enabled = false;
		Enemy4.gameObject.GetComponent <FollowPath> ().enabled = false;
		Enemy5.gameObject.GetComponent <FollowPath> ().enabled = false;
		onceFlag = true;
		fireParticles.SetActive (false);
		// Keeps the Rigidbody kinematic for the first 0.5 seconds after Start.
		Invoke ("DrumKinematicFalse", 0.5f);
	}
	void DrumKinematicFalse()
	{
		this.gameObject.GetComponent <Rigidbody> ().isKinematic = false;
	}
	void Update ()
	{
		// onceFlag makes this block run at most once; drumStrength is never changed in this class.
		if (drumStrength <= 0 && onceFlag==true) {
			Debug.Log ("TRUCK DESTROYED");
			// Spawns a copy of the fireParticles object and also activates the scene object
			// itself.
			Instantiate (fireParticles);
			fireParticles.SetActive (true);
			onceFlag = false;
			// Enemies 1 and 2 get hp 0 and 3–5 start moving; one already killed and removed is passed over.
			if (Enemy1) Enemy1.gameObject.GetComponent <DamageManager> ().hp = 0;
			if (Enemy2) Enemy2.gameObject.GetComponent <DamageManager> ().hp = 0;
		
			if (Enemy3) Enemy3.gameObject.GetComponent <FollowPath> ().enabled = true;
			if (Enemy4) Enemy4.gameObject.GetComponent <FollowPath> ().enabled = true;
			if (Enemy5) Enemy5.gameObject.GetComponent <FollowPath> ().enabled = true;
			SoundManager.instance.SoundAudioSource.Play();
	}
	}

	public void EnemyKilledFirst()
	{
		// Each enemy is checked before use, as one killed earlier may already be removed.
		if (Enemy1) {
			Enemy1.gameObject.GetComponent <FollowPath> ().enabled = true;
			Enemy1.GetComponent<Animation> ().CrossFade ("RunForwardFastNoGun");
		}
		if (Enemy2) {
			Enemy2.gameObject.GetComponent <FollowPath> ().enabled = true;
			Enemy2.GetComponent<Animation> ().CrossFade ("RunForwardFastNoGun");
}
		if (Enemy3) Enemy3.gameObject.GetComponent <FollowPath> ().enabled = true;
		if (Enemy4) Enemy4.gameObject.GetComponent <FollowPath> ().enabled = true;
		if (Enemy5) Enemy5.gameObject.GetComponent <FollowPath> ().enabled = true;
	}
}
