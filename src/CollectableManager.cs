/*
 * Collects tagged pickups that touch this trigger and adds their points times a multiplier. The
 * multiplier rises by one per pickup, up to its cap.
 */
using UnityEngine;

public class CollectableManager : MonoBehaviour {
	public static CollectableManager Instance;
	public int Scores;
	public int MinScoresMod = 1;
	public int MaxScoresMod = 10;
	public int ScoresMod = 1;

	void Start () {
		Instance = this;
	}


	void Update () {}

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.CompareTag("CollectableObject")) {
			CollectableObject obj = other.gameObject.GetComponent<CollectableObject>();
			obj.Kill();
			AddScores(obj.Scores);
			Destroy(other.gameObject);
		}
	}

	void AddScores (int scores) {
		// For example, a 5-point pickup with ScoresMod 3 adds 15, and the multiplier then becomes
		// 4.
		Scores += scores * ScoresMod;
		AddScoresMod ();
	}

	void AddScoresMod () {
		if (ScoresMod < MaxScoresMod)
			ScoresMod++;
	}
}
