using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown text for the minigame; it shows itself when the minigame begins and hides itself when a
/// ritual ends.
/// </summary>
public class CronoTimeUpdate : MonoBehaviour {

	public Text text;
	int intCurrentTime = 0;
	// Use this for initialization
	void Start () {
		RitualManager.instance.OnEndRitual += HideMe;
		GameManager.instance.OnRitualBegin += ShowMe;
		// Starts hidden after subscribing, so HideMe stays registered while the object is
		// inactive.
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		intCurrentTime = (int) MinigameManager.instance.CurrentTimer;
		text.text = intCurrentTime.ToString();
	}

	public void ShowMe () {
		gameObject.SetActive (true);
	}

	void HideMe () {
		gameObject.SetActive (false);
	}
}
