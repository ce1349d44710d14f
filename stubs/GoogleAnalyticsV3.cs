// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3): the instance is set in its Awake,
// and what it is asked to track is logged; nothing is sent anywhere.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public static GoogleAnalyticsV3 instance;

	void Awake () {
		instance = this;
	}

	public void StartSession () {
		Debug.Log("Analytics: session started");
	}

	public void LogScreen (string title) {
		Debug.Log("Analytics: screen " + title);
	}
}
