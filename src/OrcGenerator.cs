/*
 * Spawns enemies without end on a self-rescheduling timer, each a random prefab at a random point,
 * parented to this object and capped by how many children it already has. A running count picks a
 * size band, and counter with breakPoint shortens the interval; other scripts use instance and
 * GetOrcTarget.
 */
using UnityEngine;

public class OrcGenerator : MonoBehaviour
{
	private static OrcGenerator Instance;

	public  static OrcGenerator instance {
		get { return Instance; }
	}

	void Awake(){
		Instance = this;
	}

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

	void Start ()
	{
		counter=0;
		breakPoint = 10;
		orcParentObj = this.gameObject;
		GenerateOrc ();
	}
	public void  GenerateOrc()
	{
		// Raised on every call, spawn or not: calls 4 to 6 add 0.25 to the parent's scale, 7 to 9
		// add 0.75, 10 to 13 add 1, and others keep it.
		counterSizeinc++;
		// Above generateLimit children the call spawns nothing but still reschedules.
		if (transform.childCount <= generateLimit) {
			counter++;
			elephant = Instantiate (orcsPoll [Random.Range (0, orcsPoll.Length)], genetationPoint [Random.Range (0, genetationPoint.Length)].transform.position, Quaternion.identity, orcParentObj.transform);

			if (counterSizeinc > 3 && counterSizeinc <= 6) {
				ElephantOriginalScale = orcParentObj.transform.localScale;
				elephant.transform.localScale = new Vector3 (ElephantOriginalScale.x + 0.25f, ElephantOriginalScale.y + 0.25f, ElephantOriginalScale.z + 0.25f);
			} else if (counterSizeinc > 6 && counterSizeinc <= 9) {
				ElephantOriginalScale = orcParentObj.transform.localScale;
				elephant.transform.localScale = new Vector3 (ElephantOriginalScale.x + 0.75f, ElephantOriginalScale.y + 0.75f, ElephantOriginalScale.z + 0.75f);
			} else if (counterSizeinc > 9 && counterSizeinc <= 13) {
				ElephantOriginalScale = orcParentObj.transform.localScale;
				elephant.transform.localScale = new Vector3 (ElephantOriginalScale.x + 1, ElephantOriginalScale.y + 1, ElephantOriginalScale.z + 1.0f);
			} else {
				ElephantOriginalScale = orcParentObj.transform.localScale;
				elephant.transform.localScale = new Vector3 (ElephantOriginalScale.x, ElephantOriginalScale.y, ElephantOriginalScale.z);
			}
			// Starting at 6 seconds, the tenth spawn cuts the delay to 3.5 and sets breakPoint to
			// 20; 3.5 is under 5, so no later cut occurs.
			regenerationTime = Mathf.Clamp (regenerationTime, 2, 6);
			if (counter == breakPoint && regenerationTime >= 5) {
				regenerationTime -= 2.5f;
				breakPoint += 10;
			}

		}
		Invoke ("GenerateOrc", regenerationTime);
	}
	public GameObject GetOrcTarget()
	{
		return orcTargetPoints [Random.Range(0,orcTargetPoints.Length)];
	}
	void Update ()
	{
		

	}
}
