/*
 * Holds the game state and the wow bar, and raises an event on each state change. Start spawns the
 * starting adepts and hooks both game-over events to loading the GameOver scene. Each frame,
 * unless paused, the wow bar drains at a rate that grows with elapsed time. ModifyWow clamps every
 * change to 0..1 and ends the game when the bar reaches zero. RitualManager drives the ritual
 * transitions through EnterRitual, EnterRitual_Sacrifice and ExitRitual.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public enum GameState {InRitual, WaitingForRitual, GameOverWow, GameOverNoAdepts, Intro, InRitual_Sacrifice, FinishingRitual};

	public delegate void ChangeStateAction();
	public event ChangeStateAction OnStartPlaying;
	public event ChangeStateAction OnRitualBegin;
	public event ChangeStateAction OnRitualBegin_Sacrifice;
	public event ChangeStateAction OnRitualEnd;
	public event ChangeStateAction OnGameOverWow;
	public event ChangeStateAction OnGameOverAdepts;

	private List<Adept> population;

	[HideInInspector]
	public float elapsedTime;
	private float startTime;
	[HideInInspector]
	public float wowBarValue;
	private float wowBarSpeed;
	private bool wowBarPaused;

	public GameState currentState = GameState.Intro;

	public int startingAdepts = 6;

	public float wowBarStartValue = 1.0f;
	public float wowSpeedExponent = 1.1f;
	public float wowTimeBeforeExplosion = 100.0f;
			
	public void PauseWowBar() {
		wowBarPaused = true;
	}

	public void ResumeWowBar() {
		wowBarPaused = false;
	}

	public static GameManager instance {
		get {
			return _instance;
		}
	}

	private static GameManager _instance;

	/// <summary>
	/// The instance is set in Awake so that other components can use GameManager.instance in their
	/// Start methods.
	/// </summary>
	void Awake() {
		currentState = GameState.Intro;
		_instance = this;
	}

	void Start () {
		startTime = Time.time;
		for (int i = 0; i < startingAdepts; i++) {
			AdeptFactory.instance.CreateAdept();
		}
		wowBarValue = wowBarStartValue;
		OnGameOverWow += OnGameOverWowHandler;
		OnGameOverAdepts += OnGameOverAdeptsHandler;
	}
	
	void Update () {
		this.elapsedTime = Time.time - startTime;
		if (!wowBarPaused) {
			// The drain per second is elapsed^exponent / wowTimeBeforeExplosion. With the defaults
			// at 100 s this is 100^1.1/100 ≈ 1.58, so a full bar would empty in well under a
			// second. elapsedTime keeps growing while the bar is paused.
			wowBarSpeed = Mathf.Pow (this.elapsedTime, wowSpeedExponent) / wowTimeBeforeExplosion;
			ModifyWow(-1.0f * wowBarSpeed * Time.deltaTime);
		}
	}

	public void StartPlaying() {
		this.currentState = GameState.WaitingForRitual;
		if (OnStartPlaying != null)
			OnStartPlaying();
	}

	public void EnterRitual() {
		this.currentState = GameState.InRitual;
		if (OnRitualBegin != null)
			OnRitualBegin();
	}

	public void EnterRitual_Sacrifice() {
		this.currentState = GameState.InRitual_Sacrifice;
		if (OnRitualBegin_Sacrifice != null)
			OnRitualBegin_Sacrifice();
	}

	public void ExitRitual() {
		this.currentState = GameState.WaitingForRitual;
		if (OnRitualEnd != null)
			OnRitualEnd();
	}
	
	public void GameOverWow() {
		this.currentState = GameState.GameOverWow;
		if (OnGameOverWow != null)
			OnGameOverWow();
	}

	public void GameOverNoAdepts() {
		this.currentState = GameState.GameOverNoAdepts;
		if (OnGameOverAdepts != null)
			OnGameOverAdepts();
	}

	public void CheckAdepts() {
		if (AdeptFactory.instance.GetAliveAdepts() <= 0) {
			OnGameOverAdepts();
		}
	}

	public void ModifyWow(float wow) {
		this.wowBarValue = Mathf.Clamp(wowBarValue + wow, 0.0f, 1.0f);
		// The state check stops GameOverWow from being raised again on later frames while the bar
		// stays at zero.
		if (wowBarValue <= 0 && !currentState.Equals(GameState.GameOverWow)) {
			GameOverWow();
		}
	}

	private void OnGameOverWowHandler() {
		UnityEngine.Application.LoadLevel("GameOver");
	}

	private void OnGameOverAdeptsHandler() {
		UnityEngine.Application.LoadLevel("GameOver");
	}
}
