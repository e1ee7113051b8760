/*
 * Starts and ends rituals. A trigger acts only while the game is waiting for a ritual. Difficulty
 * above 1 starts the dance minigame, and difficulty 1 stops the ellipse and scares the adepts for
 * a sacrifice. A completed dance stops the timer, dancers, ellipse, music and wow bar, then one
 * second later rolls the result, raises OnGoodRitual or OnBadRitual, and plays the ritual's effect
 * on a win. A timeout counts as a loss at once. Both paths end in FinalizeRitual, after which
 * ResumeGame restores walking, the bar and the ellipse, then raises OnEndRitual.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class RitualManager : MonoBehaviour {


	public static RitualManager instance;
	public LanceTween lanceTweenInstance;

	public Ritual sacrificeRitual;
	public Ritual fertRitual;
	public Ritual divineRitual;
	public Ritual fireRitual;
	public Ritual rainRitual;

	public Ritual currentRitual;
	/// <summary>
	/// Adepts picked for the current ritual. The list is cleared at each trigger and passed to
	/// CheckResult.
	/// </summary>
	private List<Adept> selectedAdepts = new List<Adept>();

	public delegate void EndRitualAction();
	public event EndRitualAction OnEndRitual;

	public delegate void RitualResult();
	public event RitualResult OnGoodRitual;
	public event RitualResult OnBadRitual;
	
	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		lanceTweenInstance = LanceTween.instance;
	}

	public void AddSelectedAdept(Adept a) {
		selectedAdepts.Add(a);
	}

	public void TriggerSacrifice() {
		Debug.Log ("CHOSEN RITUAL SACRIFICE");
		TriggerRitual(sacrificeRitual);
	}

	public void TriggerFertility() {
		Debug.Log ("CHOSEN RITUAL FERTILITY");
		TriggerRitual(fertRitual);
	}

	public void TriggerDivine() {
		Debug.Log ("CHOSEN RITUAL DIVINE");
		TriggerRitual(divineRitual);
	}
	public void TriggerFire() {
		Debug.Log ("CHOSEN RITUAL FIRE");
		TriggerRitual(fireRitual);
	}

	public void TriggerRain() {
		Debug.Log ("CHOSEN RITUAL RAIN");
		TriggerRitual(rainRitual);
	}

	public void TriggerRitual(Ritual ritual) {
		Debug.Log ("TRIGGER RITUAL");
		
		// Triggers are ignored during a ritual, during its wind-down and after game over.
		if (GameManager.instance.currentState == GameManager.GameState.WaitingForRitual) {
			Debug.Log ("STATE: " + GameManager.instance.currentState);

			if (ritual != null) {
				Debug.Log ("RITUAL NON NULL");
				selectedAdepts.Clear();
				currentRitual = ritual;

				MusicController.instance.PlayTribal();
				Debug.Log ("START A RITUAL");
				foreach (Adept adept in FindObjectsOfType<Adept>()) {
					adept.StopRandomSpeed();
				}

				// The difficulty becomes the sequence length, so difficulty 4 spawns four steps.
				if (ritual.difficulty > 1) {
					Debug.Log ("Classic RITUAL");
					Ellipse.instance.speed = 0.010f;
					foreach (Adept adept in FindObjectsOfType<Adept>()) {
						adept.StartDancing();
					}
					MinigameManager.instance.SpawnSequence(ritual.difficulty);
					GameManager.instance.EnterRitual();
				} else {
					Debug.Log ("Sacrifice RITUAL");
					Ellipse.instance.speed = 0.00f;
					Ellipse.instance.StopSkewNoise();
					// An empty sequence makes MinigameFeedback swipe out the ritual buttons and
					// hide every icon. No timer starts.
					MinigameManager.instance.SendFakeSequence();
					Adept [] allAdepts = FindObjectsOfType<Adept>();
					foreach (Adept adept in allAdepts) {
						adept.Animate("Scared");
					}
					GameManager.instance.EnterRitual_Sacrifice();
				}


			} else {
				Debug.LogError ("RITUAL IS NULL!");
			}
		}
	}

	/// <summary>
	/// Shared stop for both ending paths. Setting FinishingRitual directly makes triggers ignored
	/// until ResumeGame calls ExitRitual.
	/// </summary>
	private void CompleteShared() {
		//stop minigame timer
		MinigameManager.instance.StopTimer();

		//stop adepts
		foreach (Adept adept in FindObjectsOfType<Adept>()) {
			adept.StopDancing();
		}

		//stop ellipse
		Ellipse.instance.speed = 0.00f;

		//stop music
		MusicController.instance.PlayMurmur();

		//stop WowBar
		GameManager.instance.PauseWowBar();

		GameManager.instance.currentState = GameManager.GameState.FinishingRitual;
	}

	public void CompleteRitual_Dance() {
		//stop ritual shared
		CompleteShared();

		//do effect based on result
		Invoke ("TriggerCompleteRitualEffects", 1);
	}

	

	private void TriggerCompleteRitualEffects() {
		//normal effect
		bool result = currentRitual.CheckResult (selectedAdepts.ToArray());
		foreach (Adept adept in FindObjectsOfType<Adept>()) {
			adept.maskSr.color = Color.white;
		}
		if (result) {
			if (OnGoodRitual != null) {
				OnGoodRitual();
			}
		} else {
			if (OnBadRitual != null) {
				OnBadRitual();
			}
		}

		//ritual effects
		if (result) {
			// Only a win plays the ritual's effect, and FinalizeRitual waits for that coroutine to
			// end.
			StartCoroutine(GoodEffectCO());
		} else {
			FinalizeRitual (result);
		}
	}

	private IEnumerator GoodEffectCO() {
		Debug.Log ("PLAYING EFFECT RITUAL");
		// The effect coroutine runs on the ritual's own MonoBehaviour, and this coroutine waits
		// for it to finish.
		yield return currentRitual.StartCoroutine(currentRitual.RitualEffectCO());
		FinalizeRitual (true);
	}

	public void CompleteRitual_TimeOut() {

		//trigger BAD WOW result
		currentRitual.TriggerLosing();

		//complete ritual
		CompleteShared();
		FinalizeRitual (false);
	}

	private void FinalizeRitual(bool won = false) {
		Debug.Log ("FINALIZING RITUAL!");
		// The state goes back to WaitingForRitual two seconds later in ResumeGame, with the wow bar
		// and ellipse.
		
		if (won) {
			// A win and a loss differ only in the adepts' animation and the sound played.
			foreach (Adept adept in FindObjectsOfType<Adept>()) {
				adept.Animate("Awe");
			}
			SfxController.instance.PlaySound ("effect_ooooh", 0);
		} else {
			foreach (Adept adept in FindObjectsOfType<Adept>()) {
				adept.Animate("Fire");
			}
			SfxController.instance.PlaySound ("effect_hmm", 0);

		}
		Invoke ("ResumeGame", 2f);
	}

	/// <summary>
	/// ExitRitual restores WaitingForRitual and raises OnRitualEnd before OnEndRitual is raised
	/// here, which MinigameFeedback and the countdown text listen to.
	/// </summary>
	private void ResumeGame() {
		GameManager.instance.ExitRitual();

		//resume wow bar
		GameManager.instance.ResumeWowBar();

		//resume ellipse
		Ellipse.instance.speed = 0.005f;
		Ellipse.instance.StartSkewNoise();

		//restart all coroutines
		foreach (Adept adept in FindObjectsOfType<Adept>()) {
			adept.Animate("Walk");
		}
		foreach (Adept adept in FindObjectsOfType<Adept>()) {
			adept.StartRandomSpeed();
		}

		if(OnEndRitual != null) {
			OnEndRitual();
		}
	}
	

}
