using UnityEngine;

/// <summary>
/// Marker: a running point carrying it counts as the animal's escape.
/// </summary>
public class FinalPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
