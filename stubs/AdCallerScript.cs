// Stand-in for the ad service's caller script: it shows no ad; taking its banner down is logged.
using UnityEngine;

public class AdCallerScript : MonoBehaviour {
	[HideInInspector]
	public bool bannerShown = true;

	public void destroyBanner () {
		bannerShown = false;
		Debug.Log("Ads: banner destroyed");
	}
}
