/*
 * Returns to the MainMenu scene as soon as any key or mouse button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Update()
    {
        if (Input.anyKeyDown)
        {
			Application.LoadLevel("MainMenu");
        }
	}
}
