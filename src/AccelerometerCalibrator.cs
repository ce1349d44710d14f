using UnityEngine;

/// <summary>
/// Reads tilt relative to a neutral pose the player can set.
/// </summary>
public class AccelerometerCalibrator : MonoBehaviour {
	
	static Vector3 FirstInput;
	public static Vector3 CalliberatedInput;
	
	// Use this for initialization
	void Start () {
		FirstInput = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		
		CalliberatedInput = Input.acceleration - FirstInput;
		
	}
	
	/// <summary>
	/// Stores the current tilt as neutral; later readings are measured from it.
	/// </summary>
	public static void Calliberate(){
		FirstInput = Input.acceleration;
	}
	
}
