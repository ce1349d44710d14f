/*
 * Drives one animal as a state machine run from Update: the state picks the clip and the
 * NavMeshAgent goal, and the flags animationStarted and run carry progress between frames. Idle
 * (0) and walking (1) loop through walkPoints, turning in place (6) when a point lies behind. A
 * shot anywhere (static gunFire) or a hit through GotHit moves it through an alert or flinch clip
 * (2 or 4) into running (3) along runningPoints, and death ends in state 5 or 7. The static stop
 * flag freezes every instance at once until it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalBehavior : MonoBehaviour {
	
	private NavMeshAgent agent;
	
	public AudioClip cryFX;
	public AudioClip dieFX;
	public AudioClip fallFX;
	
	/// <summary>
	/// Static, so one shot seen by any script alarms every animal; each instance's Start resets it
	/// to false.
	/// </summary>
	public static bool gunFire;
	
	public Transform[]walkPoints;
	public Transform[]runningPoints;
	public Transform[]shotTextPoints;
	public GameObject canvas;
	public GameObject shotText;
	
	public string[]idlePose;
	public string[]walkPose;
	public string[]lookPose;
	public string[]runPose;
	public string[]deathPose;
	public string[]shotPose;
	public string[]turnLeftPose;
	public string[]turnRightPose;
	public string[]runDeathPose;
	
	public CapsuleCollider myBody;
	public SphereCollider myHead;
	public bool headShot = true;
	public bool bodyShot = true;
	
	private string currentAnimation;
	
	private bool animationStarted;
	private bool run;
	/// <summary>
	/// 0 idle, 1 walk, 2 alert look, 3 run, 4 hit flinch, 5 death while calm, 6 turn in place, 7
	/// death while running.
	/// </summary>
	public int state;
	
	private int walkIndex;
	private int runIndex;
	
	/// <summary>
	/// health is only read in this class, so callers must lower it before calling GotHit; GotHit
	/// takes its death branch at zero or below.
	/// </summary>
	[HideInInspector]
	public int health;
	public int runningSpeed;
	
	private Vector3 turningPoint;
	
	private Vector3 stopPosition;
	public bool thisIsTarget;
	
	/// <summary>
	/// Static and shared by all animals; Stop sets it, and GotHit and each Start clear it.
	/// </summary>
	public static bool stop;
	private bool stopped;
	
	private bool firstRot;
	
	private bool fell;
	
	/// <summary>
	/// Set only through DirectRunState, so it has effect only if that call comes before this
	/// instance's Start.
	/// </summary>
	private bool directRun;
	
	// Use this for initialization
	void Start () {
		stopped = false;
		fell = false;
		stop = false;
		run = false;
		firstRot = false;
		
		turningPoint = Vector3.zero;
		stopPosition = Vector3.zero;
		
		gunFire = false;
		animationStarted = false;
		state = 0;
		
		walkIndex = 0;
		runIndex = 0;
		health = 100;	
		
		
		// Changes the speed of the named clips only; any other clip keeps speed 1.
		foreach(AnimationState a in animation){
			if(a.name == "DeerWalk"){
				a.speed = 1.5f;	
			}
			if(a.name == "DeerLook"){
				a.speed = 2;	
			}
			if(a.name == "DeerSprint"){
				a.speed = 1.25f;	
			}
		}

		// Skips the idle and alert stages and starts running at once; agent is already set because
		// Awake runs before Start.
		if(directRun){
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			animationStarted = false;
			state = 3;
			run = true;
			agent.speed = runningSpeed;
		}
	}
	
	void Awake(){
		agent = gameObject.GetComponent<NavMeshAgent>();	
	}
	
	// Update is called once per frame
	void Update () {
		
		
			// On the first stopped frame the position is saved and the agent and clip are halted;
			// every later frame pins the transform back to that spot.
			if(stop){
				if(!stopped){
					stopped = true;
					stopPosition = transform.position;
					
					if(agent.enabled){
						agent.Stop();
					}
					agent.speed = 0;
					animation[currentAnimation].speed = 0;
				}
				transform.position = stopPosition;
			}
			else{
				// When stop clears, speed returns to 2 while calm or runningSpeed while fleeing,
				// and the clip resumes at normal speed.
				if(stopped){
					stopped = false;
					
					if(agent.enabled){
						agent.Resume();
						if(!run){
							agent.speed = 2;
						}
						else{
							agent.speed = runningSpeed;
						}
					}
					animation[currentAnimation].speed = 1;	
				}
			}
			
			// run stays true from here on, so the alarm triggers once per animal, and a dead
			// animal (health 0 or less) ignores it.
			if(gunFire && !run && health > 0){
				animationStarted = false;
				state = 2;
				run = true;
				agent.speed = runningSpeed;
			}
			
			switch(state){
			
			//DESCANZAR
			case 0:
				
				// A clip rewound to 0 has wrapped, so a new idle clip is chosen; starting a clip
				// at 0.025 keeps this test from firing on the clip just begun.
				if(animationStarted && animation[currentAnimation].normalizedTime == 0){
					animationStarted = false;
				}
					
				if(!animationStarted){
				
					animationStarted = true;
					
					currentAnimation = idlePose[Random.Range(0,idlePose.Length)];
					animation[currentAnimation].normalizedTime = 0.025f;
					
					animation.CrossFade(currentAnimation, 0.2f , PlayMode.StopSameLayer);
					
				}	
				if(animation[currentAnimation].normalizedTime >= 0.9f){
					animationStarted = false;
					
					// Integer Random.Range excludes the top, so this gives 0 or 1: idle again or
					// walk, each about half the time.
					state = Random.Range(0,2);
				}
				
				break;
				
			//CAMINAR
			case 1:
				// Vector3.Angle gives 0 to 180, so this branches to turning whenever the next walk
				// point is more than 90 degrees off the facing.
				float caminarAngle = Vector3.Angle(walkPoints[walkIndex].position - transform.position, transform.forward);
				if(caminarAngle>90f && caminarAngle < 270f){
					animationStarted = false;
					state = 6;
				}
				else{
					if(!animationStarted){
						agent.SetDestination(walkPoints[walkIndex].position);
						
						animationStarted = true;
						currentAnimation = walkPose[Random.Range(0,walkPose.Length)];
						
						animation.CrossFade(currentAnimation , 0.2f , PlayMode.StopSameLayer);
						
					}
					else{
						// Within 5 units the point counts as reached; walkIndex wraps to 0 after
						// the last point, so a three-point route goes 0, 1, 2, 0.
						if(Vector3.Distance(transform.position,agent.destination) <= 5){
							animationStarted = false;
							agent.Stop();
							state = 0;
							walkIndex++;
						
						if(walkIndex >= walkPoints.Length){
								walkIndex = 0;
							}
						
						}
					}
				}
				break;
			
			
			//RUN
			
			case 2:
				
				// Same wrap test as idle: a clip back at 0 ends the look early and starts the run.
				if(animationStarted && animation[currentAnimation].normalizedTime == 0){
					animationStarted = false;
					state = 3;
					GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
				}
				
				if(!animationStarted){
					agent.Stop();
					animationStarted = true;
					
					currentAnimation = lookPose[Random.Range(0,lookPose.Length)];
					animation[currentAnimation].normalizedTime = 0.025f;
					
					animation.CrossFade(currentAnimation, 0.5f , PlayMode.StopSameLayer);
				}
				else{
					if(animation[currentAnimation].normalizedTime >= 0.9f){
						
						
						animationStarted = false;
						state = 3;
						GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
					}
				}
				break;
			
			
			case 3:
				if(!animationStarted){
					
					animationStarted = true;
					
					currentAnimation = runPose[Random.Range(0,runPose.Length)];
					
					animation.CrossFade(currentAnimation , 0.2f , PlayMode.StopSameLayer);
					// The agent is aimed at the current running point each time a run clip is
					// picked.
					agent.SetDestination(runningPoints[runIndex].position);
					
				}
				else{
					// Any pick other than runPose[0] is redone next frame, so the run settles on
					// runPose[0]; with two poses each frame has a half chance to keep it.
					if(currentAnimation != runPose[0]){
						animationStarted = false;
					}
				}
				if(Vector3.Distance(transform.position , runningPoints[runIndex].position) <= 5){
					// A point carrying FinalPoint ends the chase: if play is live and shooting is
					// allowed, the escape sets gameOver, and the animal is removed either way.
					if(runningPoints[runIndex].GetComponent<FinalPoint>() != null){
						if(!GamePlayScript.levelClear && !GamePlayScript.gameOver && !GamePlayScript.pause && Gun.allowShoot){
							GamePlayScript.gameOver = true;
						}
						Destroy(gameObject);
					}
					else{
					bool reachedEnd = false;
					runIndex++;
					// Running past the last point removes the animal, and reachedEnd keeps
					// SetDestination from indexing past the array.
					if(runIndex >= runningPoints.Length){
						reachedEnd = true;
						Destroy(gameObject);
						
					}
					
					if(!reachedEnd){
						agent.SetDestination(runningPoints[runIndex].position);
					}
					}
				}
				break;
				
			case 4:
		
				// Flinch after a hit; it returns to running when the clip wraps or passes 90
				// percent.
				if(animationStarted && animation[currentAnimation].normalizedTime == 0){
					animationStarted = false;
					state = 3;
				}
			
			
				if(!animationStarted){
					agent.Stop();
					animationStarted = true;
					
					currentAnimation = shotPose[Random.Range(0,shotPose.Length)];
					animation[currentAnimation].normalizedTime = 0.025f;
					
					animation.CrossFade(currentAnimation, 0.2f , PlayMode.StopSameLayer);
				}
				else{
					if(animation[currentAnimation].normalizedTime >= 0.9f){
						animationStarted = false;
						state = 3;
					}
				}
				break;
			
			//MORIR
			case 5:
				
				if(!animationStarted){
					
					animationStarted = true;
					
					currentAnimation = deathPose[Random.Range(0,deathPose.Length)];
					
					animation.CrossFade(currentAnimation, 0.2f , PlayMode.StopSameLayer);
					
					
				}
				else{
					// The fall sound plays at 62 percent of the death clip, and fell keeps it from
					// playing again.
					if(animation[currentAnimation].normalizedTime >= 0.62f){
						if(!fell){
							audio.PlayOneShot(fallFX);
							fell = true;	
						}
					}
				}
				
				break;
			
			//GIRAR
			case 6:
				// Compares against walkPoints even while running, and the run flag picks whether
				// the turn ends in state 3 or 1.
				float angle = Vector3.Angle(walkPoints[walkIndex].position - transform.position,transform.forward);
				// Measured round to the right, so a point on the left lies above 180 degrees.
				if(Vector3.Cross(transform.forward, walkPoints[walkIndex].position - transform.position).y < 0){
					angle = 360 - angle;
				}
				// Within 45 degrees either side the turn is done. Example: 30 ends the turn, 100
				// turns right, 250 turns left.
				if((angle >= 0 && angle <= 45) || (angle >= 315 && angle <= 360)){
					if(!run){
						state = 1;
						animationStarted = false;
					}
					else{
						state = 3;
						animationStarted = false;
					}
				}
				else{
					if(!animationStarted){
						animationStarted = true;
						
						if(angle > 45 && angle <= 180){
							currentAnimation = turnRightPose[Random.Range(0,turnRightPose.Length)];
							
							animation.CrossFade(currentAnimation, 0.2f , PlayMode.StopSameLayer);
						}
						else{
							currentAnimation = turnLeftPose[Random.Range(0,turnLeftPose.Length)];
							animation.CrossFade(currentAnimation, 0.2f , PlayMode.StopSameLayer);
						}
					}
					
					if(animationStarted){
						if(angle > 45 && angle <= 180){
							// 20 degrees per second scaled by the fixed timestep, one step per
							// frame until the angle test passes.
							transform.Rotate(new Vector3(0,20 * Time.fixedDeltaTime,0));
						}
						else{
							transform.Rotate(new Vector3(0,-20 * Time.fixedDeltaTime,0));
						}
					}
				}
				break;
				
				//MORIR correr
			case 7:
					
				// The clip was started in GotHit, so this state only waits to play the fall sound
				// once.
				if(animation[currentAnimation].normalizedTime >= 0.62f){
					if(!fell){
						audio.PlayOneShot(fallFX);
						fell = true;	
					}
				}
				break;
			}
		
	}
	
	
	
	
	
	/// <summary>
	/// Clears the shared stop flag, so a hit releases every frozen animal. Alive, the animal cries
	/// after one second and flinches into a run unless already fleeing; dead, it plays a death clip
	/// and may count toward the level's targets. Both branches spawn the shot text.
	/// </summary>
	public void GotHit(string shot , string shotPoint){
		stop = false;
		if(health > 0){
			Invoke("Cry",1);
			
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
		
			if(!run){
				animationStarted = false;
				state = 4;
				run = true;
				agent.speed = runningSpeed;
			}
		}
		else{
			audio.PlayOneShot(dieFX);
			
			
			if(!run){
				animationStarted = false;
				state = 5;
				run = true;
				agent.enabled = false;
			}
			else{
				// A running animal keeps its agent moving for one more second before StopAgent
				// halts it; deathPose needs at least two entries here.
				Invoke("StopAgent",1);
				state = 7;
				animationStarted = false;
				currentAnimation = deathPose[1];
				animation.CrossFade(currentAnimation, 0.5f , PlayMode.StopSameLayer);
				run = true;
				
			}
			
			if(thisIsTarget){
				// Both flags true counts any hit; one true counts only a hit on that part, by
				// shotPoint "Body" or "Head"; both false never counts.
				if(headShot && bodyShot){
					GamePlayScript.targetNumber--;
				}
				else if(!headShot && bodyShot){
					if(shotPoint == "Body"){
						GamePlayScript.targetNumber--;	
					}
				}
				else if(headShot && !bodyShot){
					if(shotPoint == "Head"){
						GamePlayScript.targetNumber--;	
					}
				}
			}
			
			// With both colliders off, later shots cannot hit the body and call GotHit again.
			myHead.enabled = false;
			myBody.enabled = false;
			
			
			// Integer Random.Range gives a delay of 7 to 10 seconds.
			Destroy(gameObject,Random.Range(7,11));
		}
		
		// The text is parented to the canvas and removed after 1.5 seconds.
		Transform randomPoint = shotTextPoints[Random.Range(0,shotTextPoints.Length)];
		
		GameObject txt = (GameObject)Instantiate(shotText,randomPoint.position,randomPoint.rotation); 
		txt.GetComponent<Text>().text = shot;
		txt.transform.parent = canvas.transform;
		Destroy(txt,1.5f);
	}
	
	private void Cry(){
		audio.PlayOneShot(cryFX);	
	}
	
	public void DirectRunState(){
		directRun = true;
	}
	
	/// <summary>
	/// Sets the shared stop flag, so every animal freezes; the others save their positions on their
	/// next Update.
	/// </summary>
	public void Stop(){
		stopPosition = transform.position;
		agent.Stop();
		agent.speed = 0;
		stop = true;
		animation[currentAnimation].speed = 0;
	}
	
	/// <summary>
	/// Run by Invoke from GotHit one second after a death while running.
	/// </summary>
	private void StopAgent(){
		agent.Stop();
		agent.enabled = false;
	}
	
}
