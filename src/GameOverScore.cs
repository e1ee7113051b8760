/*
 * Shows the final ScoreManager points in both text fields at scene start; appending an empty
 * string turns the number into text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScore : MonoBehaviour {

    public Text scoreText;
    public Text scoreTextBg;

    void Start ()
    {
        scoreText.text = ScoreManager.instance.Points() + "";
        scoreTextBg.text = ScoreManager.instance.Points() + "";
    }
}
