/*
 * Holds a pickup's points; Kill plays the bonus sound and spawns DestroyPrefab where the pickup
 * stands.
 */
using UnityEngine;

public class CollectableObject : MonoBehaviour {
	public int Scores;
	public GameObject DestroyPrefab;
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Kill () {
		SoundPlayer.Instance.Play ("bonus", 1f);
		Instantiate (DestroyPrefab, transform.position, transform.rotation);
	}
}
