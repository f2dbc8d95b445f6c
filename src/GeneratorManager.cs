/*
 * Lays ground segments ahead. Whenever this object comes within SpawnDistance of LastPoint, a
 * random prefab is placed there and LastPoint moves by Offset. The first spawn also starts the
 * ObjectGenerator, and each spawn destroys segments farther away than DestroyDistance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneratorManager : MonoBehaviour {
	public Transform StoreObject;
	public GameObject[] Prefabs;
	public Vector3 Offset;
	public Vector3 LastPoint;
	public float SpawnDistance;
	public float DestroyDistance;

	ObjectGenerator gen;
	List<GameObject> generated;
	int index;

	public GameObject Prefab {
		get {return Prefabs[Random.Range(0, Prefabs.Length)];}
	}


	void Start () {
		generated = new List<GameObject> ();
		gen = GetComponent<ObjectGenerator> ();
		Spawn ();
	}

	void Update () {
		// Segments are placed at most one per frame until LastPoint is at least SpawnDistance
		// away.
		if (Vector3.Distance (transform.position, LastPoint) < SpawnDistance) {
			Spawn();
		}
	}

	void Spawn () {
		GameObject obj = Instantiate (Prefab, LastPoint, Quaternion.identity) as GameObject;
		obj.name += index;
		index ++;
		generated.Add (obj);
		if (StoreObject) {
			obj.transform.parent = StoreObject;
		}
		LastPoint += Offset;

		// Object generation starts once, on the first spawn, at a point half an Offset behind the
		// new LastPoint.
		if (!gen.Started) 
			gen.StartGenerate (LastPoint - Offset/2);


		Clear ();
	}

	void Clear () {
		for (int i = 0; i < generated.Count; i ++) {
			if(Vector3.Distance(transform.position, generated[i].transform.position) > DestroyDistance) {
				Destroy(generated[i]);
				generated.RemoveAt(i);
				// Stepping back keeps the element shifted into slot i from being skipped.
				i --;
			}
		}
	}
}
