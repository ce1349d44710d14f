/*
 * Tracks hit points: ApplyDamage plays a random hit sound if the sound setting is 1, subtracts
 * damage and at zero calls Dead, which spawns the effect, ends the game and destroys the object.
 * Each frame a smoothed health ratio sizes a bar, and smoke emits at 30% health or less.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
	public AudioClip[] HitSound;	
	public float HP = 100;
	public GameObject Effect;
	private Texture2D healthBar; 
	private float initialHP;
	public GameObject Target;
	public Pause plane;
	float val=1;
	
	public GameObject smoke;

	void Start() {
		Target = GameObject.FindGameObjectWithTag("Player");
		initialHP = HP;
	}

	void Awake() {
		healthBar = Resources.Load ("bar", typeof(Texture2D)) as Texture2D;
	}

	public void ApplyDamage(int damage, GameObject killer) {
		if(HitSound.Length>0 && PlayerPrefs.GetInt("sound",1)==1) {
			AudioSource.PlayClipAtPoint (HitSound[Random.Range(0,HitSound.Length)], transform.position);
		}

		HP -=damage;
		if(HP<=0){
			HP = 0;
			Dead();            
		}
	}

	void Dead(){
		if(Effect) {
			// The camera's listener is turned off only when an effect is spawned.
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=false;
			GameObject tmp = (GameObject)Instantiate (Effect, transform.position, Quaternion.identity);
			if(rigidbody && tmp.rigidbody) {
				tmp.rigidbody.velocity = rigidbody.velocity;				
			}          
		}
		plane.GameOver();
		Destroy(gameObject);
	}
	void Update(){
		// Eases val toward HP/initialHP; at 0.016 s per frame it closes about 5% of the gap.
		val = Mathf.Lerp (val, HP/initialHP, Time.deltaTime*3);

		if (HP / initialHP <= 0.3f && !smoke.particleEmitter.emit){
			smoke.particleEmitter.emit=true;
		}
		if (HP / initialHP > 0.3f && smoke.particleEmitter.emit){
			smoke.particleEmitter.emit=false;
		}		
	}
	void OnGUI(){
		// The bar is 40% of the screen wide at full health, scaled by val, and is not drawn while
		// Pause.p is true.
		if(!Pause.p) GUI.DrawTexture (new Rect(Screen.width*0.3f, Screen.height*0.025f, Screen.width*0.4f*val, Screen.height*0.025f), healthBar);
	}
}
