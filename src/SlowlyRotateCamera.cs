/*
 * Turns its object slowly about its own up axis and lets mouse drags steer it. Left-drag adds
 * rotation, and middle-drag moves the object along its forward axis. Both are scaled by how far
 * the mouse has moved since the press, in viewport units. Right-drag only sets a flag.
 */
using UnityEngine;

public class SlowlyRotateCamera : MonoBehaviour {

	Vector3 mouseOrigin;
	
	
	bool isPanning;
	
	bool isRotating;
	
	bool isZooming;
	
	public float turnSpeed = 4f;
	
	public float panSpeed = 4f;
	
	public float zoomSpeed = 4f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Local up by default; this is one degree per second, independent of frame rate.
		transform.Rotate (Vector3.up * Time.deltaTime);

		if(Input.GetMouseButtonDown(0)){
			mouseOrigin = Input.mousePosition;
			isRotating = true;
		}
		
		if(Input.GetMouseButtonDown(1)){
			mouseOrigin = Input.mousePosition;
			isPanning = true;
			
		}
		if(Input.GetMouseButtonDown(2)){
			mouseOrigin = Input.mousePosition;
			isZooming = true;
		}
		// Each mode ends as soon as its button is released, so a drag lasts only while the button
		// is held.
		if(!Input.GetMouseButton(0))
			isRotating = false;
		
		if(!Input.GetMouseButton(1))
			isPanning = false;
		
		if(!Input.GetMouseButton(2))
			isZooming = false;
		
		
		
		if (isRotating) {
			// Measured from the press point, not the last frame, so holding a half-width drag
			// turns 0.5 × 4 = 2 degrees on every frame.
			Vector3 pos=Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
			transform.RotateAround(transform.position,Vector3.up, pos.x * turnSpeed);
		}
		
		if (isPanning) { 
		}
		
		if (isZooming) { 
			Vector3 pos=Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
			Vector3 move = pos.y * zoomSpeed * transform.forward;		
			transform.Translate(move, Space.World);
		}
	}
}
