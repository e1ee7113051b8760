/*
 * On Start it calls LanceTween's swipe-out, and two seconds later it starts play and calls the
 * swipe-in.
 */
using UnityEngine;

public class FlowManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
        LanceTween.instance.SwipeOutLanceRituals(false);
        // Invoke finds StartGame by its name, so renaming that method breaks the delayed start.
        Invoke("StartGame", 2f);
	}

    void StartGame()
    {
        GameManager.instance.StartPlaying();
        LanceTween.instance.SwipeInLanceRituals();
    }
}
