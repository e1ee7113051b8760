/*
 * Trigger loads the scene named GameOver, which must be listed in the build settings.
 */
using UnityEngine;

public class GoToScore : MonoBehaviour {

    public GoToScore()
    {
    }

    public void Trigger () {
        Application.LoadLevel("GameOver");

    }	
}
