/*
 * Shows an interstitial ad from the sibling AdMobBanner each time a game session ends, and
 * unsubscribes when the object is destroyed.
 */
using UnityEngine;

public class CustomMenuBanner : MonoBehaviour {
	void Start () {
		TEventManager.Instance.OnGameSessionEnd += HandleOnGameSessionEnd;
	}

	void HandleOnGameSessionEnd () {
		GetComponent<AdMobBanner> ().ShowInterstitialBanner ();
	}

	void OnDestroy() {
		TEventManager.Instance.OnGameSessionEnd -= HandleOnGameSessionEnd;
	}

	void Update () {
	
	}
}
