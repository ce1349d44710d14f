/*
 * Tracks truck health, taking 20 HP per collision after the first, and at zero spawns an
 * explosion, calls plane.GameOver and destroys the camera, trailer and truck. Update switches
 * smoke and smooths the health bar that OnGUI draws.
 */
using UnityEngine;

public class TruckDamageManager : MonoBehaviour {
	public GameObject Effect;
	public GameObject smoke;
	public float HP = 100;
	private Texture2D healthBar;
	private float initialHP;
	public Pause plane;
	private AudioClip collisionFX;
	private bool collide;

	private float val = 1;


	
	void Start () {
		initialHP=HP;
		collide=false;
	}
	
	void Awake () {
		    healthBar = Resources.Load("bar", typeof(Texture2D)) as Texture2D;
		    collisionFX =  Resources.Load("CarCrash", typeof(AudioClip)) as AudioClip;		
	}
	
	public void ApplyDamage () {
		
		// Each hit costs 20, so with the default 100 HP the fifth hit reaches 0 and calls Dead.
		HP -= 20;
			if (HP <= 0) {
				HP = 0;
				Dead();
			}
	}
	
	private void Dead () {
		if (Effect) {
				GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=false;
				GameObject explode = (GameObject) Instantiate(Effect, transform.position, Quaternion.identity);
				if (rigidbody && explode.rigidbody) {
						explode.rigidbody.velocity = rigidbody.velocity;
				}
		}
		plane.GameOver();
		Destroy(GameObject.Find("Main Camera"));
		Destroy(GameObject.Find("Trailer"));
		Destroy(gameObject);
	}
	
	void OnCollisionEnter (Collision other) {
			// The first contact only sets collide, so it causes no damage or sound.
			if(collide){
				ApplyDamage();
				if(audio.enabled){
						audio.PlayOneShot(collisionFX);
				}
			}
			collide=true;
	}	
	
	void Update () {
		// val eases toward the HP fraction at rate 3 per second, so the bar shrinks smoothly.
		val = Mathf.Lerp(val, HP/initialHP,Time.deltaTime*3);

		// Smoke turns on at 30 percent HP or less and off above it; checking emit first changes it
		// only when needed.
		if(HP/initialHP<=0.3F && !smoke.particleEmitter.emit ){
				smoke.particleEmitter.emit=true;
		}	
		
		if(HP/initialHP>0.3F && smoke.particleEmitter.emit ){
				smoke.particleEmitter.emit=false;
		}
	}
	
	void OnGUI () {
    	if(!Pause.p && Time.timeScale==1){
			GUI.DrawTexture(new Rect(Screen.width*0.30F, Screen.height*0.025F , Screen.width*0.4F*val, Screen.height*0.025F), healthBar);
		}
	}
	
}
