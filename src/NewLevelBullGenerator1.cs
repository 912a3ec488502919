/*
 * Spawns random prefabs from orcsPoll as children of this object at random points, rescheduling
 * itself with Invoke until counterBull reaches noOfBullsInLevel[0]. It never uses the same point
 * twice in a row and spawns nothing while the child count is over generateLimit. At spawn-count
 * milestones it may shorten the delay. GetOrcTarget hands out a random target point.
 */
using UnityEngine;

public class NewLevelBullGenerator1 : MonoBehaviour
{
    public GameObject[] orcsPoll;
    public Transform[] genetationPoint;
    public float regenerationTime;
    public GameObject orcParentObj;
    public GameObject[] orcTargetPoints;
    public int counter;
    public int breakPoint;
    public int generateLimit;
    public int counterSizeinc;
    private Vector3 ElephantOriginalScale;
    private GameObject elephant;
    public int[] noOfBullsInLevel;
    public int counterBull;
    private int lastGenerationPoint;
    
    private static NewLevelBullGenerator1 Instance;
    public static NewLevelBullGenerator1 instance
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
       
        counter = 0;
        // The first delay cut can happen at the 10th actual spawn.
        breakPoint = 10;
        orcParentObj =this.gameObject;
        GenerateOrc();
    }
	
    public void GenerateOrc()
    {
        int currentPoint = Random.Range(0, genetationPoint.Length);
        // Only element 0 of noOfBullsInLevel is read; once it is reached, no further Invoke is
        // scheduled.
        if (counterBull < noOfBullsInLevel[0])
        {
            // lastGenerationPoint starts at 0, so a first roll of 0 is skipped. A repeated point
            // only reschedules and is not counted.
            if (currentPoint != lastGenerationPoint)
            {
                // This counts toward the level total even when the child limit below blocks the
                // spawn.
                counterBull++;
                if (this.transform.childCount <= generateLimit)
                {
                    counter++;
                    lastGenerationPoint =currentPoint;
                    elephant = Instantiate(orcsPoll[Random.Range(0, orcsPoll.Length)], genetationPoint[lastGenerationPoint].transform.position, Quaternion.identity, orcParentObj.transform);
                    ElephantOriginalScale = orcParentObj.transform.localScale;
                    // The new child's local scale is set equal to this object's local scale.
                    elephant.transform.localScale = new Vector3(ElephantOriginalScale.x, ElephantOriginalScale.y, ElephantOriginalScale.z);

                    regenerationTime = Mathf.Clamp(regenerationTime, 2, 6);
                    // Starting at 6, the 10th spawn drops the delay to 3.5 and moves the milestone
                    // to 20; at 3.5 the check fails, so no further cuts follow.
                    if (counter == breakPoint && regenerationTime >= 5f)
                    {
                        regenerationTime -= 2.5f;
                        breakPoint += 10;
                    }
                }
            }

            Invoke("GenerateOrc", regenerationTime);
        }
    }

    public GameObject GetOrcTarget()
    {
        return orcTargetPoints[Random.Range(0, orcTargetPoints.Length)];
    }
    // Update is called once per frame
    void Update () {
	
	}
}
