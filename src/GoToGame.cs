/*
 * Trigger loads the scene named Game, which must be listed in the build settings.
 */
using UnityEngine;

public class GoToGame : MonoBehaviour {

    public GoToGame()
    {
    }
        

    public void Trigger () {
		Application.LoadLevel("Game");
	}	
}
