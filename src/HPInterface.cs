/*
 * Each frame shows the first HP icons and hides the rest; for example, HP 2 shows icons 0 and 1.
 */
using UnityEngine;

public class HPInterface : MonoBehaviour {
	public GameObject[] HPSprites;

	void Start () {}
	
	void Update () {
		for(int i = 0; i < HPSprites.Length; i ++)
			HPSprites[i].SetActive(CollisionDamager.Instance.HP > i);
	}
}
