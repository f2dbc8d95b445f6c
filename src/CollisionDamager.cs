/*
 * Handles the player running into obstacles. A hit from straight ahead resets the pusher speed and
 * the score multiplier and costs one HP. At zero HP the best score is saved and the loss screen is
 * raised; otherwise input, pushing and the collider switch off. Update then counts t up: after
 * AnimDeathTime it restores running and starts the blinking Safe coroutine, and once t passes
 * SafeTime it stops the blinking and turns the collider back on.
 */
using UnityEngine;
using System.Collections;

public class CollisionDamager : MonoBehaviour {
	public static CollisionDamager Instance;
	public Animator Anim;
	public Pusher pusher;
	public CollectableManager collector;
	public int HP;
	public int MaxHP;
	public float SafeTime;
	public float SafeInterval;
	public Renderer _renderer;
	public Collider _collider;
	public float AnimDeathTime;

	InputManager InpManager;
	bool end_process;
	/// <summary>
	/// Seconds since the last non-fatal hit; it only grows while end_process is set and stops once
	/// SafeTime is passed.
	/// </summary>
	float t = 0;

	void Start () {
		Instance = this;
		InpManager = GetComponent<InputManager> ();
		HP = MaxHP;
	}
	
	void Update () {
		if (end_process) {
			if (t > SafeTime) {
				EndSemiEnd ();
			} else {
				if (t > AnimDeathTime) {
					// The pusher is still off only on the first frame past AnimDeathTime, so this
					// restore and the coroutine start run once per hit.
					if (!pusher.enabled) {
						InpManager.enabled = true;
						pusher.enabled = true;
						Anim.SetBool ("Death", false);
						Anim.Play ("Run");
						StartCoroutine ("Safe");
					}
				}

				t += Time.deltaTime;	
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Obstacle")) {
			// Only an obstacle that a 100-unit ray straight ahead passes through counts, so
			// touching one from the side does no harm.
			RaycastHit[] hits = Physics.RaycastAll(new Ray(transform.position, transform.forward), 100f);
			bool contain = false;
			foreach(RaycastHit hit in hits) {
				if(hit.collider == other) {
					contain = true;
				}
			}

			if(contain) {
				pusher.Speed = pusher.StartSpeed;
				collector.ScoresMod = collector.MinScoresMod;
				HP --;
				Anim.SetBool ("Death", true);
				if (HP <= 0) {
					End ();
				} else {
					SemiEnd ();
				}

			}
		}
	}

	void End () {		
		SoundPlayer.Instance.Play ("game_over", 1f);

		int scores = PlayerPrefs.GetInt ("scores", 0);

		// The stored best changes only when this run beat it; for example, a best of 120 and a
		// score of 90 keeps 120.
		if(collector.Scores > scores) {
			PlayerPrefs.SetInt("scores", collector.Scores);
		}

		PlayerPrefs.Save ();


		InpManager.enabled = false;
		TEventManager.Loose (Application.loadedLevelName, "You got " + collector.Scores + " scores!");
		pusher.enabled = false;
	}

	void SemiEnd () {
		InpManager.enabled = false;
		end_process = true;
		t = 0;
		_collider.enabled = false;
		pusher.enabled = false;
	}

	void EndSemiEnd () {
		// The coroutine was started by name, so it is stopped by name; the renderer is then forced
		// visible in case the blinking left it off.
		StopCoroutine ("Safe");
		_collider.enabled = true;
		_renderer.enabled = true;
	}

	IEnumerator Safe () {
		while (true) {
			_renderer.enabled = !_renderer.enabled;
			yield return new WaitForSeconds (SafeInterval);
		}
	}
}
