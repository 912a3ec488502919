/*
 * Chases the Player-tagged object every frame with a NavMeshAgent and switches BullAnimator states
 * by distance. Within 7 it attacks and stops, from 8 to 25 it runs at speed 7.5, and beyond 25 it
 * walks at 1.5. The three once-flags make each state fire once on entry and re-arm the other two.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavigationScript : MonoBehaviour {
    
	public GameObject target;
	private static NavigationScript Instance;
	public bool onceFlagAttack,onceFlagRun,onceFlagWalk;
    public GameObject[] bullObjects;
     
    
	public static NavigationScript instance
    {
		get{ 
			return Instance;
		}
	}
	void Awake(){
		Instance = this;
	}
	void Start () {
		onceFlagWalk=onceFlagRun=onceFlagAttack=true;
		// The target is looked up once here; Update assumes it was found.
		target = GameObject.FindGameObjectWithTag ("Player");
		
        


    

    }
	
	
	void Update () {

       
        float distance = Vector3.Distance (this.gameObject.transform.position, target.transform.position);
		transform.GetComponent<NavMeshAgent> ().SetDestination (target.transform.position);
		// Between 7 and 8 no branch matches, so a distance of 7.5 keeps whatever state and speed
		// were last set.
		if (distance <= 7f && onceFlagAttack ) {
			transform.GetComponent<BullAnimator> ().Attack ();
			transform.GetComponent<NavMeshAgent> ().speed=0;
			onceFlagAttack=false;
			onceFlagRun = true;
			onceFlagWalk = true;
			
		} else if (distance <= 25f && distance >= 8f && onceFlagRun ) {
			transform.GetComponent<BullAnimator> ().Run ();
			transform.GetComponent<NavMeshAgent> ().speed=7.5f;
			onceFlagRun = false;
			onceFlagAttack = true;
			onceFlagWalk = true;
			
		} else if (distance> 25f && onceFlagWalk ) {
			transform.GetComponent<BullAnimator> ().Walk ();
			transform.GetComponent<NavMeshAgent> ().speed=1.5f;
			onceFlagWalk = false;
			onceFlagRun = true;
			onceFlagAttack = true;
		}
	}
	
		
		
    public void LookAtPlayer(){
		transform.LookAt (target.transform,Vector3.up);
	}
	
	public void KeepingDistance() {

	}

}
