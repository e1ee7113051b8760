/*
 * Lets the object be dragged with the mouse, keeping its depth from the camera and the grabbed
 * point under the cursor.
 */
using UnityEngine;

public class DragTarget : MonoBehaviour {

	private Transform t;
	private Camera mainCam;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		t = transform;
		mainCam = Camera.main;
	}

	void OnMouseDown(){
		Vector2 mp = Input.mousePosition;
		// The object's depth in front of the camera; converting the mouse at that depth keeps the
		// object in its own plane.
		float screenDist = mainCam.WorldToScreenPoint(t.position).z;
		Vector3 mw = mainCam.ScreenToWorldPoint(new Vector3(mp.x, mp.y, screenDist));
		// Stores the gap between the pivot and the clicked point, so the object follows the mouse
		// without snapping its pivot to the cursor.
		offset = t.transform.position - mw;
	}

	void OnMouseDrag(){
		Vector2 mp = Input.mousePosition;
		float screenDist = mainCam.WorldToScreenPoint(t.position).z;
		Vector3 mw = mainCam.ScreenToWorldPoint(new Vector3(mp.x, mp.y, screenDist));
		t.position = mw + offset;
	}
}
