/*
 * Rescales rigidbody velocity to unit length each frame; off() makes it kinematic for 0.3 seconds.
 */
using UnityEngine;

public class velocityMinimizer : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
		rigidbody.velocity = rigidbody.velocity.normalized;
	}
	
	void off(){
		rigidbody.isKinematic=true;
		Invoke("on", 0.3F);	
	}
	
	void on(){
		rigidbody.isKinematic=false;
	}
}
