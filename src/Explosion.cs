/*
 * When spawned, plays a random sound and pushes every rigidbody within Radius away from the blast.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public int Force;
	public int Radius;
	public AudioClip[] Sounds;

	void Start () {
		Vector3 v3 = transform.position;
		Collider[] colliders = Physics.OverlapSphere(v3, Radius);
		if(Sounds.Length>0)
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)], transform.position);
		foreach(Collider c in colliders){
			// The upward modifier of 3 lifts bodies as well as pushing them outward.
			if(c.rigidbody) 
				c.rigidbody.AddExplosionForce(Force, v3,Radius,3);
		}
	}
}
