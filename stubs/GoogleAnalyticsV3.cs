// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): the first instance is set in its Awake
// and kept across scene loads (a later copy goes away), and what it is asked to track is logged;
// nothing is sent anywhere.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public static GoogleAnalyticsV3 instance;

	void Awake () {
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void StartSession () {
		Debug.Log("Analytics: session started");
	}

	public void LogScreen (string title) {
		Debug.Log("Analytics: screen " + title);
	}
}
