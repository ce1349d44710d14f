/*
 * Makes an enemy run toward a random point in a 400-by-400 area around the origin, choosing a new
 * point when a countdown of 100 to 499 frames runs out.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public Transform Myself;
	public float Speed = 3f;
	public AudioClip[] footstepSound;
	public Vector3 targetPosition;
	public int timethink;

	void Start() {
		Myself.animation.CrossFade("Run",0.3f);
	}

	void Update() {
		Myself.animation.CrossFade("Run",0.3f);

		if(timethink <=0){
			targetPosition = new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
			timethink = Random.Range(100,500);
		}else{
			timethink--;
		}
		// Putting the target at the enemy's own height keeps it from tilting or moving vertically.
		targetPosition.y = transform.position.y;
		// At the target there is no direction to look along, so the enemy keeps its heading.
		if(targetPosition != transform.position){
			Quaternion rotation = Quaternion.LookRotation((targetPosition-transform.position).normalized);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime*5);
		}
		// Moves at Speed units per second and stops at the point without overshooting.
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime*Speed);
	}
}
