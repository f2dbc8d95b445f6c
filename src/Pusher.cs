using UnityEngine;

public class Pusher : MonoBehaviour {
	public static Pusher Instance;

	public bool InGame;
	public float StartSpeed;
	public float Speed;
	public float SpeedIncreace;
	public float Distance;


	void Start () {
		Instance = this;
		Speed = StartSpeed;
	}
	
	void FixedUpdate () {
		Vector3 delta = Vector3.forward * Speed * Time.deltaTime;
		transform.position += delta;
		if (InGame) {
			// Adds the squared step, not its length: Speed 10 with a 0.02 s step adds 0.04.
			Distance += delta.sqrMagnitude;

			// Speed ramps only while InGame; an obstacle hit resets it to StartSpeed.
			Speed += SpeedIncreace * Time.deltaTime;
		}
	}
}
