/*
 * Shows the dance sequence the player must match as a row of icons. When MinigameManager announces
 * a sequence, the ritual buttons swipe out. The first icons under the combo group are then
 * enabled, one per step, and each one gets the sprite for its dance. When the ritual ends, the
 * combo swipes out, the ritual buttons come back and their availability is refreshed. Start must
 * run before the first sequence arrives, because it caches the group's child transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class MinigameFeedback : MonoBehaviour {

	public GameObject lanceDanceCombo;
	public LanceTween lanceTweenInstance;

	private MinigameManager minigameManager;
	private LanceTween lanceTween;
	private RitualActivationManager ritualActivationInstance;

	private Transform [] childsOfLanceDanceCombo;
	public Sprite [] danceImages;
	public List<Image> lanceDanceComboImages = new List<Image>();
	public int maxComboDanceAllowed = 8;

	//test
	[ContextMenu ("InitVars")]
	void InitVar(){
		lanceDanceCombo = GameObject.Find ("LanceDanceComboGroup");
	}



	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
		lanceTweenInstance = LanceTween.instance;
		ritualActivationInstance = RitualActivationManager.instance;
		MinigameManager.instance.OnShowCorrectSequence += HandleCorrectSequence;
		RitualManager.instance.OnEndRitual += HandleEndRitual;
		minigameManager = GetComponent<MinigameManager>();
		lanceTween = GetComponent<LanceTween>();
		//Return The LanceDanceCombo (with inside the single lance) that I need
		lanceDanceCombo.SetActive(true);
		// The group is activated briefly because GetComponentsInChildren skips inactive objects by
		// default. The array holds the group's own transform first.
		childsOfLanceDanceCombo = lanceDanceCombo.GetComponentsInChildren<Transform>();
		lanceDanceCombo.SetActive(false);


	}

	private void HandleCorrectSequence (int[] sequence) {
		// The icon count is capped at maxComboDanceAllowed; a longer sequence only logs an error
		// and changes nothing.
		if (sequence.Length <= maxComboDanceAllowed) {
			lanceTweenInstance.SwipeOutLanceRituals(true);
			LanceDanceComboInit (sequence.Length);
			for (int i = 0; i < sequence.Length; i++) {
				SetColor (i, sequence [i]);
			}
			// LanceDanceComboInit appends to this list, so it is cleared here so that the next
			// sequence starts from an empty list.
			lanceDanceComboImages.Clear ();
		} else {
			Debug.LogError("You Exceed the max number of combo dance allowed!");
		}
	}

	public void HandleEndRitual() {
		lanceTweenInstance.SwipeOutLanceCombo ();
		lanceTweenInstance.SwipeInLanceRituals ();
		ritualActivationInstance.RefreshRitualButtonsAvailability ();
	}

	public void LanceDanceComboInit(int comboDanceToShow) {
		int i = 0;
		//childsOfLanceDanceCombo[0] is the LanceDanceComboGroup GameObject
		foreach (Transform child in childsOfLanceDanceCombo) {
			if (i > 0) {
				// Children 1..comboDanceToShow are shown and collected in order. For example, with
				// comboDanceToShow 3, children 1 to 3 show and the rest hide. With 0, every icon
				// is hidden.
				if (i > comboDanceToShow) {
					child.gameObject.SetActive(false);
				} else {
					child.gameObject.SetActive(true);
					lanceDanceComboImages.Add (child.GetComponent<Image>());
				}
			}
			i++;
		}
		Debug.Log ("COUNT " + lanceDanceComboImages.Count);
	}

	public void SetColor(int sequentialIndex, int danceIndex) {
		Image lanceImage = lanceDanceComboImages [sequentialIndex];
		Color myColor = Color.white;
		switch (danceIndex) {
			case 0:
				myColor = Color.yellow;
				break;
			case 1:
				myColor = Color.blue;
				break;
			case 2:
				myColor = Color.green;
				break;
			default:
				break;
		}

		myColor += Color.white * 0.5f;
		myColor.a = 1;
		// danceIndex must be a valid index into danceImages.
		lanceImage.sprite = danceImages[danceIndex];
	}
}
