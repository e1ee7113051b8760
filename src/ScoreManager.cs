/*
 * Adds points every frame until game over, at a per-frame rate that grows with elapsed time, and
 * reports the total rounded down to tens.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	private static ScoreManager _instance;

	private float points;
	public static ScoreManager instance
	{
		get
		{
			return _instance;
		}
	}

	
	private float pointSpeed;
	public float basePointIncreaseSpeed = 1.0f;
	public float pointSpeedExponent = 1.1f;
	public float pointTimeBeforeExplosion = 100.0f;

	void Awake() {
		_instance = this;
	}

	void Start () {
		points = 0;
		pointSpeed = basePointIncreaseSpeed;
	}
	
	void Update () {
		if (GameManager.instance.currentState != GameManager.GameState.GameOverWow && GameManager.instance.currentState != GameManager.GameState.GameOverNoAdepts) {
			// The rate starts at basePointIncreaseSpeed, 1 by default. At 100 s elapsed it is 1 +
			// 100^1.1/100 ≈ 2.58 points per frame.
			pointSpeed = basePointIncreaseSpeed + Mathf.Pow (GameManager.instance.elapsedTime, pointSpeedExponent) / pointTimeBeforeExplosion;
			points += pointSpeed;
		}
	}
	
	public int Points() {
		// Rounds down to a multiple of ten, so 1234.7 points are reported as 1230.
		return (int)Mathf.Floor(points / 10.0f) * 10;
	}
}
