/*
 * Tracks a fire's health in a static counter that water particles lower by 10 per hit, so 1000
 * hits put out a fire at the full 10000. Update compares the counter with three thresholds and
 * cuts particle emission once per threshold, and at zero stops the flames and plays the
 * extinguished sound. OnGUI draws a health bar whose width eases toward the remaining share and
 * flashes red on each hit.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {
	
	public GameObject outerCore;
	public GameObject innerCore;
	public GameObject smoke;
	private Texture2D fireHealthTex;
	private AudioClip fireExtinguished;
	/// <summary>
	/// Static, so every fire shares one counter, and each Start resets it to 10000.
	/// </summary>
	public static int fireHealth = 10000;
	private float fireHealthTexWidth;
	
	public static bool started = true;
	
	private float val;
	private bool below75;
	private bool below50;
	private bool below25;
	private bool done;
	
	private bool lerpVal;
	public static bool paused;
	
	private Color fireHealthColor;
	
	// Use this for initialization
	void Start () {
		gameObject.tag = "Fire";
		fireHealth = 10000;
		below75 = false;
		below50 = false;
		below25 = false;
		done = false;
		
		paused = false;
		
		lerpVal = false;
		val = 0;
		
		fireHealthTexWidth = 1;
		fireHealthColor = new Color(1 , 1 , 1);
	}
	
	void Awake(){
		fireHealthTex = Resources.Load("Rectangle 1 copy 18", typeof(Texture2D)) as Texture2D;
		fireExtinguished = Resources.Load("FireExtinguished", typeof(AudioClip)) as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		if(lerpVal){
			// Lerping toward 1.2 lets val pass 1 in a finite number of frames, and it is then held
			// at 1; the colour goes from red (1,0,0) back to white.
			val = Mathf.Lerp(val , 1.2f , 0.02f);
			if(val >= 1){
				lerpVal = false;
				val = 1;
			}
			fireHealthColor = new Color(1 , val , val);
		}
		
		if(Pause.p && !paused){
			paused = true;
		}
		
		if(!Pause.p && paused){
			paused = false;	
		}
		
		// Example: at 5000 health the target is 0.5, and each frame the bar closes 10 percent of
		// the gap toward half of its full 0.2375 screen width.
		fireHealthTexWidth = Mathf.Lerp(fireHealthTexWidth , (float)fireHealth / 10000, 0.1f);
		if(!below75 && fireHealth < 7000){
			// Each threshold acts once, guarded by its flag. Example: an emission of 100 becomes
			// 50 below 7000, 32.5 below 5000 and 16.25 below 2500.
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.5f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.5f;	
			
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.5f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.5f;
			
			below75 = true;
		}
		if(!below50 && fireHealth < 5000){
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.35f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.35f;	
			
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.35f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.35f;
			
			below50 = true;
		}
		if(!below25 && fireHealth < 2500){
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.5f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.5f;	
			
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.5f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.5f;
			
			outerCore.particleEmitter.maxSize -= outerCore.particleEmitter.maxSize * 0.5f;
			innerCore.particleEmitter.maxSize -= innerCore.particleEmitter.maxSize * 0.5f;
			
			below25 = true;
		}
		// An exact zero is reachable because OnParticleCollision clamps negative health to 0.
		if(!done && fireHealth == 0){
			gameObject.tag = "Untagged";
			outerCore.particleEmitter.emit = false;
			innerCore.particleEmitter.emit = false;
			smoke.transform.localPosition = new Vector3(0 , 0 , 0);
			done = true;
			if(fireExtinguished){
				audio.PlayOneShot(fireExtinguished);
			}
		}
	}
	
	private void OnParticleCollision(GameObject other){
		
		if(other.tag == "Water"){
			fireHealth -= 10;
			lerpVal = true;
			val = 0;
		}
		
		// Example: health 5 minus 10 would be -5, so it is set to 0.
		if(fireHealth <= 0){
			fireHealth = 0;
		}
	}
	
	void OnGUI(){
		GUI.color = fireHealthColor;
		if(started && !paused){
		GUI.DrawTexture(new Rect(Screen.width * 0.375f , Screen.height * 0.067f, Screen.width * 0.2375f * fireHealthTexWidth, Screen.height * 0.0225f),fireHealthTex);
		}
	}
}
