/*
 * Copies the wow bar value from GameManager into this object's slider every frame.
 */
using UnityEngine;

[RequireComponent (typeof (UnityEngine.UI.Slider))]
public class WowBar : MonoBehaviour {

	private UnityEngine.UI.Slider theSlider;

	void Start () {
		theSlider = GetComponent<UnityEngine.UI.Slider>();
	}
	
	void Update () {
		theSlider.value = GameManager.instance.wowBarValue;
	}
}
