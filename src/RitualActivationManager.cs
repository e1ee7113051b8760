using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each ritual button on or off as AvailableActionsManager allows its ritual.
/// </summary>
public class RitualActivationManager : MonoBehaviour {

	public static RitualActivationManager instance;

	public Button sacrificeButton;
	public Button fertilityButton;
	public Button rainButton;
	public Button fireButton;
	public Button divineButton;

	void Awake () {
		instance = this;
	}

	public void RefreshRitualButtonsAvailability () {
		var allowed = AvailableActionsManager.instance.allowedRituals;
		sacrificeButton.interactable = allowed["SACRIFICE"];
		fertilityButton.interactable = allowed["FERTILITY"];
		rainButton.interactable = allowed["RAIN"];
		fireButton.interactable = allowed["FIRE"];
		divineButton.interactable = allowed["DIVINE"];
	}
}
