/*
 * Ties session events to gameplay. Start enables the object generator, input and pusher scoring;
 * pause freezes time and input, and resume undoes that. Ending a session or clicking Restart
 * reloads the current level. Handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class GameMechanics : MonoBehaviour {
	public Pusher Push;
	public ObjectGenerator ObjGenerator;
	public InputManager InpManager;

	void Start () {
		TEventManager.Instance.OnGameSessionStart += HandleOnGameSessionStart;
		TEventManager.Instance.OnButtonClick += HandleOnButtonClick;
		TEventManager.Instance.OnGameSessionPause += HandleOnGameSessionPause;
		TEventManager.Instance.OnGameSessionResume += HandleOnGameSessionResume;
		TEventManager.Instance.OnGameSessionEnd += HandleOnGameSessionEnd;

		// A level reloaded by Restart loads under the GameUI screen, with no session start event.
		if (TGUI.Instance.State == "GameUI")
			HandleOnGameSessionStart ();
	}

	/// <summary>
	/// Removes every handler added in Start, so a destroyed instance is not called after a reload.
	/// </summary>
	void OnDestroy() {
		TEventManager.Instance.OnGameSessionStart -= HandleOnGameSessionStart;
		TEventManager.Instance.OnButtonClick -= HandleOnButtonClick;
		TEventManager.Instance.OnGameSessionPause -= HandleOnGameSessionPause;
		TEventManager.Instance.OnGameSessionResume -= HandleOnGameSessionResume;
		TEventManager.Instance.OnGameSessionEnd -= HandleOnGameSessionEnd;
	}

	void HandleOnGameSessionEnd () {
		// Time scale is reset before the reload because Time.timeScale is global and would stay 0
		// in the new level if the session ended while paused.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	void HandleOnGameSessionResume () {
		Time.timeScale = 1;
		InpManager.enabled = true;
	}

	void HandleOnGameSessionPause () {
		Time.timeScale = 0;
		InpManager.enabled = false;
	}

	void HandleOnButtonClick (string value) {
		// Any button click restores normal time, not only Restart.
		Time.timeScale = 1;
		if (value == "Restart")
			Application.LoadLevel (Application.loadedLevel);
	}

	void HandleOnGameSessionStart () {
		ObjGenerator.enabled = true;
		InpManager.enabled = true;
		// InGame makes the pusher count distance and speed up.
		Push.InGame = true;
	}

	void Update () {}
}
