using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides the lance of ritual buttons and the lance of the dance combo on and off screen; each lance
/// stands in at its scene position and out at that position plus swipeOffset.
/// </summary>
public class LanceTween : MonoBehaviour {

	public static LanceTween instance;

	public Transform lanceRituals;
	// The LanceDanceComboGroup
	public Transform lanceCombo;
	public Vector3 swipeOffset = new Vector3 (0, -3, 0);
	public float duration = 0.5f;

	private Vector3 ritualsIn;
	private Vector3 comboIn;

	void Awake () {
		instance = this;
		ritualsIn = lanceRituals.position;
		comboIn = lanceCombo.position;
	}

	/// <summary>
	/// With showCombo the combo lance comes in, its group made active, as the rituals lance goes out.
	/// </summary>
	public void SwipeOutLanceRituals (bool showCombo) {
		lanceRituals.DOMove (ritualsIn + swipeOffset, duration);
		if (showCombo) {
			lanceCombo.gameObject.SetActive (true);
			lanceCombo.DOMove (comboIn, duration);
		}
	}

	public void SwipeInLanceRituals () {
		lanceRituals.DOMove (ritualsIn, duration);
	}

	public void SwipeOutLanceCombo () {
		lanceCombo.DOMove (comboIn + swipeOffset, duration);
	}
}
