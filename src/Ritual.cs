/*
 * Base type for a ritual. CheckResult records the chosen adepts and rolls once against
 * probability, then adds goodWow or badWow to the wow bar. Subclasses override RitualEffectCO with
 * the effect that plays after a win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ritual : MonoBehaviour {

	[Range(1, 8)]
	public int difficulty;
	[Range(0.0f, 1.0f)]
	public float probability;
	[Range(0.0f, 1.0f)]
	public float goodWow;
	[Range(-1.0f, 0.0f)]
	public float badWow;

	protected Adept[] selectedAdepts;

	public Light ambientLight;
	public Light fireLight;

	public bool CheckResult (Adept[] selectedAdepts) {
		this.selectedAdepts = selectedAdepts;
		float random = Random.value;
		Debug.Log ("Thrown " + random + " for " + selectedAdepts.Length + " adepts");
		// Random.value lies in [0,1], so a probability of 0.3 wins about three rolls in ten.
		if (random < this.probability) {
			//Good
			TriggerWon();
			return true;
		}

		//Bad
		TriggerLosing();

		return false;
	}

	public void TriggerWon() {
		Debug.Log("WON!");
		GameManager.instance.ModifyWow(goodWow);
	}

	public void TriggerLosing() {
		Debug.Log("LOSE!");
		GameManager.instance.ModifyWow(badWow);
	}

	public virtual IEnumerator RitualEffectCO() {
		yield return null;
	}
}
