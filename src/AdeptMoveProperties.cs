using UnityEngine;

/// <summary>
/// Holds per-adept movement settings; it has no behaviour of its own.
/// </summary>
public class AdeptMoveProperties : MonoBehaviour {
	
	public float movmentEllipse;
	public int direction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
