/*
 * Shows the wow bar value plus an offset set through SetDeltaValue, written to this object's
 * slider every frame.
 */
using UnityEngine;

[RequireComponent (typeof (UnityEngine.UI.Slider))]
public class WowBarDelta : MonoBehaviour {
		
	private UnityEngine.UI.Slider theSlider;

	public float delta;

	void Start () {
		theSlider = GetComponent<UnityEngine.UI.Slider>();
	}

	public void SetDeltaValue(float f) {
		this.delta = f;
	}
	
	void Update () {
		theSlider.value = GameManager.instance.wowBarValue + delta;
	}
}
