/*
 * Each frame shows the best score saved under the scores key, or 0 if there is none, in this
 * object's Text.
 */
using UnityEngine;

public class MenuScoresInterface : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
		int scores = PlayerPrefs.GetInt ("scores", 0);

		GetComponent<UnityEngine.UI.Text> ().text = "Best: " + scores;
	}
}
