/*
 * Dims a light from intensity 4 down to 0 over maxTime seconds, counted from Awake.
 */
using UnityEngine;

public class FadeLight : MonoBehaviour {
	
	public float maxTime = 30f;
	public Light lightToDim;

	private float mEndTime,mStartTime;
	
	void Awake () {
		mStartTime = Time.time;
		mEndTime = mStartTime + maxTime;
	}
	
	void Update () {
		if (lightToDim) {			
			// InverseLerp with swapped ends falls from 1 to 0 and clamps; at 15 s of 30, intensity
			// is 2.
			lightToDim.intensity = Mathf.InverseLerp (mEndTime, mStartTime, Time.time)*4;
		}
	}
}
