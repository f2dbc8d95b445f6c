/*
 * Moves the object forward along z at Speed every physics step. Once InGame is set, it also adds
 * up the Distance travelled and raises Speed by SpeedIncreace per second.
 */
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
			Distance += delta.magnitude;

			Speed += SpeedIncreace * Time.deltaTime;
		}
	}
}
