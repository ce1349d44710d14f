/*
 * Dims the attached light by LightMult units of intensity per second.
 */
using UnityEngine;

[RequireComponent (typeof(Light))]
public class FlashLight : MonoBehaviour {
	public float LightMult=2;

	void Update() {
		if(!light){
			return;
		}
		light.intensity -= LightMult*Time.deltaTime;
	}
}
