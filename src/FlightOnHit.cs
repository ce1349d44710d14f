/*
 * On a collision with an object whose tag is listed in Tag, or tagged Terrain when
 * terrainHitDestroy is set, plays a random hit clip at this position and passes Damage and the hit
 * object to this object's DamageManager if one is attached.
 */
using UnityEngine;

public class FlightOnHit : MonoBehaviour {
	public AudioClip[] SoundOnHit;
	public string[] Tag=new string[]{"Scene"};
	public int Damage=100;
	
	[HideInInspector]
	public bool terrainHitDestroy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	void OnCollisionEnter(Collision collision) {
		bool destroy=false;
		for(int i=0;i<Tag.Length;i++){
			if(collision.gameObject.tag==Tag[i]){
				destroy=true;
			}
		}
		if(terrainHitDestroy){
			if(collision.gameObject.tag=="Terrain"){
				destroy=true;
			}
		}
		
		if(destroy){
			if(SoundOnHit.Length>0){			
				AudioSource.PlayClipAtPoint(SoundOnHit[Random.Range(0,SoundOnHit.Length)] ,transform.position);
			}
			if(GetComponent<DamageManager>()){
				GetComponent<DamageManager>().ApplyDamage(Damage,collision.gameObject);
			}
		}
		
	}
}
