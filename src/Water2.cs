/*
 * Copies the parent's ParticleEmitter emit flag onto this object's emitter each frame, changing it
 * only when the two differ.
 */
using UnityEngine;

public class Water2 : MonoBehaviour {
	private ParticleEmitter myParent;
	
	void Start () {
		
	}
	
	void Awake () {
  		myParent = transform.parent.GetComponent<ParticleEmitter>();		
	}
	
	void Update () {
		if(myParent.emit && !particleEmitter.emit){
			particleEmitter.emit=true;
		}
		if(!myParent.emit && particleEmitter.emit){
			particleEmitter.emit=false;		
		}
	}
}
