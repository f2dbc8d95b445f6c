/*
 * A mouse click on this object's collider spawns the set effect at a fixed position, tilted about
 * X, after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour {
	public Transform effectToPlay;
	public Vector3 effectPos;
	public float effectAngle;
	
	void OnMouseDown () {
		StartCoroutine (PlayEffect ());
	}
	
	IEnumerator PlayEffect () {
		yield return new WaitForSeconds (0.4f);
		Instantiate (effectToPlay, effectPos, Quaternion.Euler (effectAngle, 0, 0));
	}
}
