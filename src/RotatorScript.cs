/*
 * Spins the object about RotateVector at Speed degrees per second, around either its renderer's
 * bounds center or its own pivot.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour {
	public bool BoundsCenterMode;
	public float Speed = 1f;
	public Vector3 RotateVector = new Vector3(0f, 1f, 0f);
	
	void Start () {}
	
	void Update () {
		if(BoundsCenterMode)
			transform.RotateAround(GetComponent<Renderer>().bounds.center, RotateVector, Speed * Time.deltaTime);
		else
			transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
	}
}
