/*
 * Chases the Player-tagged object with a NavMeshAgent like NavigationScript, but with a wider run
 * band. It attacks and stops within 7, runs at 7.5 from 8 to 60, and walks at 1.5 beyond 60. Each
 * state fires once on entry, guarded by the three once-flags.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavigationScript1 : MonoBehaviour {
    public GameObject target;
    private static NavigationScript1 Instance;
	public bool onceFlagAttack,onceFlagRun,onceFlagWalk;
    
    public static NavigationScript1 instance
    {
        get
        {
            return Instance;

        }
    }
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        // All flags start true, so the first Update enters whichever band the starting distance
        // falls in.
        onceFlagWalk = onceFlagRun = onceFlagAttack = true;
        target = GameObject.FindGameObjectWithTag ("Player");


    }


    // Update is called once per frame
    void Update ()
    {

        float distance = Vector3.Distance (this.gameObject.transform.position, target.transform.position);
        gameObject.GetComponent<NavMeshAgent> ().SetDestination (target.transform.position);
        // Entering a state clears its own flag and re-arms the others, so leaving and coming back
        // triggers the animation again; within a state nothing repeats.
        if (distance <= 7f && onceFlagAttack) {
            gameObject.GetComponent<BullAnimator> ().Attack ();
            gameObject.GetComponent<NavMeshAgent>().speed=0;
            onceFlagAttack=false;
            onceFlagRun = true;
            onceFlagWalk = true;
            
        } else if (distance <= 60f && distance >= 8f && onceFlagRun) {
            gameObject.GetComponent<BullAnimator> ().Run ();
            gameObject.GetComponent<NavMeshAgent>().speed=7.5f;
            onceFlagRun = false;
            onceFlagAttack = true;
            onceFlagWalk = true;
            
        } else if (distance> 60f && onceFlagWalk) {
            gameObject.GetComponent<BullAnimator> ().Walk ();
            gameObject.GetComponent<NavMeshAgent>().speed=1.5f;
            onceFlagWalk = false;
            onceFlagRun = true;
            onceFlagAttack = true;
        }
    }
   
    
  
    public void LookAtPlayer()
    {
        gameObject.transform.LookAt (target.transform, Vector3.up);
    }
}
