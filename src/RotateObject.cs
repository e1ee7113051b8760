/*
 * Spins the object 7 degrees per second about its up axis while rotate is set; Start turns rotate
 * on regardless of the inspector.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public bool rotate=true;

	void Start () {
		rotate=true;
	}

	void Update () {
		if (rotate) {
			transform.Rotate (Vector3.up * 7*Time.deltaTime);
		}
	}
}
