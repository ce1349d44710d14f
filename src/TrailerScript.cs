/*
 * Each frame, copies brake torque from two reference wheels to the trailer's four wheel colliders
 * and spins each visible wheel to match its collider's rpm.
 */
using UnityEngine;

public class TrailerScript : MonoBehaviour {
	public WheelCollider reference_RL;
	public WheelCollider reference_RR;
	public WheelCollider RL1;
	public WheelCollider RL2;
	public WheelCollider RR1;
	public WheelCollider RR2;
	public Transform RL1_Transform ;
	public Transform RL2_Transform;
	public Transform RR1_Transform;
	public Transform RR2_Transform;

	void Start () {
		// Detaches reference_RL's grandparent and this object from their parents, and stops this
		// collider hitting the root of reference_RL.
		reference_RL.transform.parent.parent.parent = null;
		transform.parent = null;
		Physics.IgnoreCollision(collider, reference_RL.transform.root.collider);
		
	}
	void Update () {
		RL1.brakeTorque=reference_RL.brakeTorque;
		RL2.brakeTorque=reference_RL.brakeTorque;
		RR1.brakeTorque=reference_RR.brakeTorque;
		RR2.brakeTorque=reference_RR.brakeTorque;
		
		// Turns rpm into degrees per frame: 60 rpm at deltaTime 0.02 gives 7.2 degrees; right
		// wheels turn the opposite way.
		RL1_Transform.Rotate(0,RL1.rpm/60*360*Time.deltaTime,0);
		RL2_Transform.Rotate(0,RL2.rpm/60*360*Time.deltaTime,0);
		RR1_Transform.Rotate(0,-RR1.rpm/60*360*Time.deltaTime,0);
		RR2_Transform.Rotate(0,-RR2.rpm/60*360*Time.deltaTime,0);
	}
}
