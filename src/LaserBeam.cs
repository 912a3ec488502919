/*
 * Draws a thin beam from this object to the point a camera ray hits; Start sets up the
 * LineRenderer and Update re-aims it each frame.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LaserBeam : MonoBehaviour
{
	Vector2	                mouse;
	RaycastHit	        hit;
	LineRenderer	        line;

	public Material	        lineMaterial;
	public GameObject       endPoint;

	private float	        range = 2000f;

	void Start ()
	{
		line = GetComponent<LineRenderer> ();	
		line.SetVertexCount (2);
		line.GetComponent<Renderer> ().material = lineMaterial;	
		line.SetWidth (0.01f, 0.01f);
	}

	void Update ()
	{
		// endPoint's world position, with y lowered by 30, serves as a screen point;
		// ScreenPointToRay takes its x and y as pixel coordinates.
		Ray	ray = Camera.main.ScreenPointToRay (new Vector3 (endPoint.transform.position.x,
		                                                 endPoint.transform.position.y - 30,
		                                                 endPoint.transform.position.z - 50));
		if(Physics.Raycast (ray, out hit, range))
		{
			line.enabled = true;
			line.SetPosition (0, transform.position);
			// The beam ends one unit out along the surface normal.
			line.SetPosition (1, hit.point + hit.normal);
		}
	}
}
