/*
 * Runs the dance minigame. SpawnSequence draws random dance indices, starts a countdown after two
 * seconds and announces the sequence. CheckCorrectAdepts looks for that sequence among the adepts'
 * current dances, read in checkpoint order and wrapping around, and completes the ritual on a
 * match. If the timer reaches maxMinigameSeconds first, the ritual completes as a timeout.
 */
using UnityEngine;

public class MinigameManager: MonoBehaviour {

	public int[] currentCorrectSequence;
	public static MinigameManager instance;

	public float CurrentTimer {
		get {
			// Seconds left. With the default 10 and 3.4 s elapsed this is 6.6, which the countdown
			// text shows as 6.
			return maxMinigameSeconds - timerSeconds;
		}
	}

	public int maxMinigameSeconds = 10;
	private float timerSeconds;
	private bool timerOn;

	public delegate void ShowCorrectSequenceAction(int[] sequence);
	public event ShowCorrectSequenceAction OnShowCorrectSequence;

	void Awake() {
		instance = this;
	}

	public void SendFakeSequence() {
		int[] sequence = new int[0];
		if (OnShowCorrectSequence != null) {
			OnShowCorrectSequence (sequence);
		}
	}

	public void SpawnSequence(int length) {
		int [] sequence = new int[length];
		for (int i = 0; i < length; i++) {
			sequence[i] = Random.Range (0, Adept.MAX_DANCES);
		}

		this.currentCorrectSequence = sequence;
		StartTimer ();
		if (OnShowCorrectSequence != null) {
			OnShowCorrectSequence(sequence);
		}
	}

	public void CheckCorrectAdepts() {
		Adept [] sortedAdepts = GetSortedAdepts ();
		// Only adepts dancing the first step are tried as starting points; currentCorrectSequence
		// must be non-empty.
		int sequentialIndex = currentCorrectSequence [0];
		bool founded = false;
		for (int i = 0; i < sortedAdepts.Length; i++) {
			if (sortedAdepts[i].currentDanceIndex == sequentialIndex) {
				bool foundInSequence = true;
				int sequentialComparator = i;
				for (int j = 0; j < currentCorrectSequence.Length; j++) {
					if (sortedAdepts[sequentialComparator].currentDanceIndex != currentCorrectSequence[j]) {
						foundInSequence = false;
						break;
					}
					else {
						// Comparison wraps from the last adept back to the first. For example,
						// with dances [2,0,1] and sequence [1,2], the match starts at index 2 and
						// wraps to 0.
						sequentialComparator = sequentialComparator + 1;
						if (sequentialComparator >= sortedAdepts.Length) {
							sequentialComparator = 0;
						}
					}
				}

				if (foundInSequence) {
					founded = foundInSequence;
					break;
				}
			}
		}

		if (founded) {
			RitualManager.instance.CompleteRitual_Dance();
		}
	}

	public Adept [] GetSortedAdepts() {
		Adept [] adepts = FindObjectsOfType<Adept>();
		for (int i = 0; i < adepts.Length; ++i) {
			int j = i;
			// Insertion sort by targetCheckpoint.id in ascending order; every adept needs a target
			// checkpoint.
			while (j > 0 && adepts.Length > 1) {
				if (adepts [j - 1].targetCheckpoint.id > adepts [j].targetCheckpoint.id) {
					Adept temp = adepts [j - 1];
					adepts [j - 1] = adepts [j];
					adepts [j] = temp;
					j--;
				} else {
					break;
				}
			}
		}
		return adepts;
	}

	public void StartTimer() {
		// StopTimer cancels a pending start, so a ritual that ends within these two seconds never
		// starts the timer.
		Invoke ("StartTimerDelayed", 2.0f);
	}

	private void StartTimerDelayed() {
		timerSeconds = 0;
		timerOn = true;
	}

	public void StopTimer() {
		CancelInvoke ("StartTimerDelayed");
		timerOn = false;
	}

	void Update() {
		if (timerOn) {
			timerSeconds += Time.deltaTime;
			if (timerSeconds >= maxMinigameSeconds) {
				RitualManager.instance.CompleteRitual_TimeOut();
				StopTimer();
			}
		}
	}
}
