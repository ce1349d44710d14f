/*
 * Flies a touch- and tilt-controlled helicopter that can lower a magnet. Update spins the rotor
 * animation and audio up or down from start. It moves the body up and down from the held buttons,
 * and sets forward speed, roll and yaw from accelerometer or keyboard axes. It also raises or
 * lowers the magnet and keeps height between LowerY and UpperY. Touch handling gives the up and
 * down buttons one finger each, swapping each button's rect between its N and P variant, and OnGUI
 * draws from those same rects. OnCollisionEnter either lands the helicopter, which clears start
 * and pins it in place, or sends damage to DamageManager.
 */
using UnityEngine;

public class HeliController : MonoBehaviour 
{	
	/// <summary>
	/// Touching the start button while stopped sets this, and a gentle landing in OnCollisionEnter
	/// clears it; it picks which engine branch Update runs.
	/// </summary>
	[HideInInspector] public bool start;
	/// <summary>
	/// Recomputed at the end of every Update, so touch checks read last frame's value; true blocks
	/// the down button and makes vertical settling five times faster.
	/// </summary>
	[HideInInspector] public bool downLimit;
	/// <summary>
	/// True once magnetVal has reached 1; cleared whenever the magnet is told to close.
	/// </summary>
	[HideInInspector] public bool magnetOpened;
	/// <summary>
	/// Not assigned in this class; when true it keeps the magnet button from closing the magnet and
	/// stops downLimit from being set.
	/// </summary>
	[HideInInspector] public bool attached;

	/// <summary>
	/// First-run tutorial state: the start hint leads to the up hint, which leads to the speed
	/// hint, and pressing the speed button ends firstTime.
	/// </summary>
	private bool firstTime = true;
	private bool startHint = true;
	private bool upHint;
	private bool speedHint;

	/// <summary>
	/// Toggled by BlinkTex while the matching hint is active, so OnGUI draws that button only every
	/// other 0.3 s.
	/// </summary>
	private bool showUp = true;
	private bool showStart = true;
	private bool showSpeed = true;
	
	/// <summary>
	/// Euler angles written to the transform every frame; only y (yaw) and z (roll) change after
	/// Start.
	/// </summary>
	private Vector3 rot;

	public float heightSpeedMax = 20f;
	public float reverseSpeedMax = -5f;
	public float heightReverseSpdMax = -10f;
	public float blastSpeed = 20f;
	public float minSpeed = 20f;
	public float medSpeed = 35f;
	public float maxSpeed = 50f;
	
	private Vector3 input;
	/// <summary>
	/// -1 means no finger holds that button; otherwise it holds the Touch.fingerId that pressed it.
	/// </summary>
	private int forwardFID = -1;
	private int backFID = -1;
	private int waterFID = -1;
	/// <summary>
	/// Position the body is pinned to every frame while the engine is off.
	/// </summary>
	private Vector3 fixedPosition;
	
	/// <summary>
	/// Each button has a normal (N) and slightly larger pressed (P) rect; the unsuffixed field
	/// holds whichever is current and is used for both hit testing and drawing.
	/// </summary>
	private Rect RectForward;
	private Rect RectForwardN;
	private Rect RectForwardP;
	private Rect RectBack;
	private Rect RectBackN;
	private Rect RectBackP;
	private Rect RectStart;
	private Rect RectSpeed;
	private Rect RectSpeedN;
	private Rect RectSpeedP;
	private Rect magnetRect;
	private Rect magnetRectN;
	private Rect magnetRectP;
	
	private bool bound;
	private bool fly;
	private bool move;
	private bool openMagnet;
	
	public float UpperY;
	public float LowerY;
	
	public GameObject halos;
	public Transform myBody;
	public Transform magnetHandle;
	public Transform magnet;
	public AudioSource heliAudio;
	public Material lightMat;
	
	private Texture Forward;
	private Texture Back;
	private Texture startT;
	public Texture Blockage;
	private Texture speedT;
	private Texture magnetT;
	
	public GUIStyle speedText;
	
	private Vector2 hitPoint;
	[HideInInspector] public float currentSpeed;
	private float currentHeightSpd;
	private float bodyRotationX;
	
	/// <summary>
	/// Seconds into the warning-light cycle, which runs from 0 to 3.75 and then restarts.
	/// </summary>
	private float haloTime;

	private FlightOnHit terrainDestroy;

	/// <summary>
	/// Current top forward speed, stepped through minSpeed, medSpeed and maxSpeed by the speed
	/// button.
	/// </summary>
	private float speedmax;

	private string speedTextString;

	/// <summary>
	/// 0 is fully raised and 1 fully lowered; the magnet sits at y = -20 * magnetVal and the handle
	/// is scaled to 3.6 * magnetVal.
	/// </summary>
	private float magnetVal;

	private AudioClip collisionFX;

	/// <summary>
	/// Run every 0.3 s from Start; only the hint currently active blinks.
	/// </summary>
	private void BlinkTex()
	{
		if(startHint)
			showStart = !showStart;
		if(upHint)
			showUp = !showUp;
	}

	void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs only on the first
		// launch and then stores 1.
		if(PlayerPrefs.GetInt("FirstTime") == 0)
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			firstTime = true;
		}
		else {
			Debug.Log(PlayerPrefs.GetInt("FirstTime"));
			firstTime = false;
		}

		InvokeRepeating("BlinkTex", 0f, 0.3f);
		// Magnet starts fully raised, matching magnetVal = 0.
		magnetHandle.localScale = new Vector3(magnetHandle.localScale.x, 0f, magnetHandle.localScale.z);
		magnet.localPosition = new Vector3(magnet.localPosition.x, 0f, magnet.localPosition.z);

		halos.SetActive(false);


		lightMat.color = new Color(0.53f, 0.53f, 0.53f, 0.53f);

		fixedPosition = this.transform.position;
		// The rotor animation is frozen until the engine starts.
		this.animation[this.animation.clip.name].speed = 0;
		start = false;
		fly = false;
		move = false;
		downLimit = false;
		openMagnet = false;
		magnetOpened = false;
		attached = false;
		currentSpeed = 0;
		currentHeightSpd = 0;
		bodyRotationX = 0;
		haloTime = 0;
		magnetVal = 0;

		rot = this.transform.localEulerAngles;

		// Font size is 3.5% of screen width with integer division, e.g. 1920 * 35 / 1000 = 67.
		speedText.fontSize = Screen.width * 35 / 1000;

		// Widths use Screen.height so buttons stay square; each P rect is larger and shifted
		// up-left, e.g. forward grows from 0.225h to 0.25h.
		RectForwardN = new Rect((Screen.width * 0.025f), (Screen.height * 0.73f), (Screen.height * 0.225f), (Screen.height * 0.225f));
		RectForwardP = new Rect((Screen.width * 0.013f), (Screen.height * 0.718f), (Screen.height * 0.25f), (Screen.height * 0.25f));
		RectForward = RectForwardN;
		RectBackN = new Rect((Screen.width * 0.19f), (Screen.height * 0.75f), (Screen.height * 0.2f), (Screen.height * 0.2f));
		RectBackP = new Rect((Screen.width * 0.178f), (Screen.height * 0.738f), (Screen.height * 0.225f), (Screen.height * 0.225f));
		RectBack = RectBackN;
		RectStart = new Rect((Screen.width * 0.8f), (Screen.height * 0.75f), (Screen.height * 0.2f), (Screen.height * 0.2f));
		magnetRectN = new Rect((Screen.width * 0.8f), (Screen.height * 0.738f), (Screen.height * 0.225f), (Screen.height * 0.225f));
		magnetRectP = new Rect((Screen.width * 0.812f), (Screen.height * 0.75f), (Screen.height * 0.2f), (Screen.height * 0.2f));
		magnetRect = magnetRectN;
		RectSpeedP = new Rect((Screen.width * 0.8375f), (Screen.height * 0.5375f), (Screen.height * 0.2f), (Screen.height * 0.2f));
		RectSpeedN = new Rect((Screen.width * 0.85f), (Screen.height * 0.55f), (Screen.height * 0.175f), (Screen.height * 0.175f));
		RectSpeed = RectSpeedN;

		speedmax = minSpeed;
		speedTextString = "MIN";
	}

	public void StopAnimation()
	{
		this.animation[this.animation.clip.name].speed = 0;
		this.animation.Stop();
		heliAudio.Stop();
	}
	
	/// <summary>
	/// Awake runs before Start and Update, so the FlightOnHit component and textures are ready when
	/// first used.
	/// </summary>
	void Awake()
	{
		terrainDestroy = this.gameObject.GetComponent<FlightOnHit>();

		Forward = Resources.Load("UP@", typeof(Texture2D)) as Texture2D;
		Back = Resources.Load("DOWN@", typeof(Texture2D)) as Texture2D;
		startT = Resources.Load("power,,@", typeof(Texture2D)) as Texture2D;
		speedT = Resources.Load("speedT", typeof(Texture2D)) as Texture2D;
		magnetT = Resources.Load("MAGNET L", typeof(Texture2D)) as Texture2D;
		collisionFX = Resources.Load("CarCrash", typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// Lets other code open or close the magnet without a touch.
	/// </summary>
	public void MagnetAutoTesting()
	{
		Debug.Log("Open");
		openMagnet = true;
	}

	public void MagnetAutoCloseTesting()
	{
		Debug.Log("Close");
		openMagnet = false;
		magnetOpened = false;
	}

	void Update()
	{
		// The pressed look of the speed and magnet buttons is reset each frame, so it shows for
		// only one frame after a release.
		RectSpeed = RectSpeedN;
		magnetRect = magnetRectN;
		// Body pitch eases toward 15 degrees times currentSpeed / speedmax, e.g. 17.5 at MED 35
		// gives 7.5 degrees, and reverse gives a small negative tilt.
		bodyRotationX = Mathf.Lerp(bodyRotationX, (currentSpeed / speedmax) * 15 , Time.deltaTime * 2);
		myBody.localEulerAngles = new Vector3(bodyRotationX, myBody.localEulerAngles.y, myBody.localEulerAngles.z);

		if(openMagnet)
		{
			if(!magnetOpened) {
				// Easing toward 1.2 instead of 1 lets the value actually reach 1 and stop; closing
				// uses -0.2 and clamps at 0 the same way.
				magnetVal = Mathf.Lerp(magnetVal, 1.2f, Time.deltaTime * 0.3f);
				if(magnetVal >= 1)
				{
					magnetVal = 1f;
					magnetOpened = true;
				}
			}
			
		}
		else
		{
			magnetVal = Mathf.Lerp(magnetVal, -0.2f, Time.deltaTime * 0.3f);
			if(magnetVal <= 0)
				magnetVal = 0;
		}
		magnet.localPosition = new Vector3(magnet.localPosition.x, (-20) * magnetVal, magnet.localPosition.z);
		magnetHandle.localScale = new Vector3(magnetHandle.localScale.x, 3.6f * magnetVal, magnetHandle.localScale.z);
		
		// At 20 or more, FlightOnHit's terrainHitDestroy is switched on, and it is switched off
		// again below that.
		if(currentSpeed >= 20f)
		{
			if(!terrainDestroy.terrainHitDestroy)
				terrainDestroy.terrainHitDestroy = true;
		}
		else 
		{
			if(terrainDestroy.terrainHitDestroy)
				terrainDestroy.terrainHitDestroy = false;
		}

		if(start)
		{
			// While running, physics velocity is zeroed every frame so only the Translate calls
			// below move the body; constraints and gravity are released once.
			rigidbody.velocity = new Vector3(0, 0, 0);
			if(rigidbody.constraints != RigidbodyConstraints.None)
			{
				rigidbody.useGravity = false;
				rigidbody.constraints = RigidbodyConstraints.None;
			}
			if(!heliAudio.isPlaying)
			{
				heliAudio.pitch = 0.2f;
				heliAudio.Play();
			}

			// Rotor spins up toward 1.2 and is clamped at 1, and only then is fly set; pitch
			// follows as 0.2 + 0.8 * speed, reaching 1.0 at full spin.
			if(this.animation[this.animation.clip.name].speed != 1)
			{
				this.animation[this.animation.clip.name].speed = Mathf.Lerp(this.animation[this.animation.clip.name].speed, 1.2f, Time.deltaTime * 0.3f);
			}
			heliAudio.pitch = 0.2f + (this.animation[this.animation.clip.name].speed * 0.8f);
			if(this.animation[this.animation.clip.name].speed >= 1)
			{
				this.animation[this.animation.clip.name].speed = 1;
				fly = true;
			}

			// Warning lights flash on at 3.0 s, off at 3.25, on at 3.5, off at 3.75, then restart;
			// the activeInHierarchy checks make each step happen once.
			haloTime += Time.deltaTime;
			if(haloTime >= 3f && haloTime < 3.25f && !halos.activeInHierarchy)
			{
				halos.SetActive(true);
				lightMat.color = new Color(0.706f, 0f, 0f, 0.53f);
			}
			if(haloTime >= 3.25f && haloTime < 3.5f && halos.activeInHierarchy)
			{
				halos.SetActive(false);
				lightMat.color = new Color(0.53f, 0.53f, 0.53f, 0.53f);
			}
			if(haloTime >= 3.5f && haloTime < 3.75f && !halos.activeInHierarchy)
			{
				halos.SetActive(true);
				lightMat.color = new Color(0.706f, 0f, 0f, 0.53f);
			}
			if(haloTime >= 3.75f && halos.activeInHierarchy)
			{
				halos.SetActive(false);
				lightMat.color = new Color(0.53f, 0.53f, 0.53f, 0.53f);
				haloTime = 0f;
			}

			
		}
		else
		{
			// Engine off: lights go out, the body is pinned to fixedPosition with position frozen,
			// and the rotor winds down to 0, where the sound stops.
			if(halos.activeInHierarchy)
			{
				halos.SetActive(false);
				lightMat.color = new Color(0.53f, 0.53f, 0.53f, 0.53f);
			}

			this.transform.position = fixedPosition;
			rigidbody.velocity = new Vector3(0, 0, 0);
			if(rigidbody.constraints == RigidbodyConstraints.None)
				rigidbody.constraints = RigidbodyConstraints.FreezePosition;
			
			if(this.animation[this.animation.clip.name].speed != 0)
			{
				this.animation[this.animation.clip.name].speed = Mathf.Lerp(this.animation[this.animation.clip.name].speed, -0.2f, Time.deltaTime * 0.5f);
			}
			heliAudio.pitch = 0.2f + (this.animation[this.animation.clip.name].speed * 0.8f);
			if(this.animation[this.animation.clip.name].speed <= 0)
			{
				this.animation[this.animation.clip.name].speed = 0;
			}
			if(this.animation[this.animation.clip.name].speed == 0)
			{
				if(heliAudio.isPlaying)
					heliAudio.Stop();
			}
			else
			{
				if(!heliAudio.isPlaying)
					heliAudio.Play();
			}

		}

		// Height is pushed back 0.1 inside the bounds so the same check does not fire again next
		// frame.
		if(this.transform.position.y <= LowerY)
		{
			this.transform.position = new Vector3(this.transform.position.x, LowerY + 0.1f, this.transform.position.z);
		}
		else if(this.transform.position.y >= UpperY)
		{
			this.transform.position = new Vector3(this.transform.position.x, UpperY - 0.1f, this.transform.position.z);
		}

		foreach(Touch touch in Input.touches)
		{
			// Touch y counts from the bottom of the screen and GUI rects from the top, so y is
			// flipped before hit testing.
			Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y); 
			
			if(touch.phase == TouchPhase.Began && !Pause.p)
			{
				// Up and down are exclusive: grabbing one releases the other.
				if(RectForward.Contains(touchPos) &&  forwardFID == -1 && start)
				{
					if(firstTime && upHint)
					{
						upHint = false;
						showUp = true;
						speedHint = true;
					}
					forwardFID = touch.fingerId;
					RectForward = RectForwardP;
					backFID = -1;
					RectBack = RectBackN;
				}
				else if (RectBack.Contains(touchPos) && backFID == -1 && start)
				{
					backFID = touch.fingerId;
					RectBack = RectBackP;
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				// An if, not else if, so the same touch is also tested against the start button,
				// which only works while stopped.
				if(RectStart.Contains(touchPos) && !start)
				{
					if(firstTime)
					{
						showStart = true;
						startHint = false;
						upHint = true;
					}
					start = true;
					this.animation.Play();
				}
			}
			else if(touch.phase == TouchPhase.Moved && !Pause.p)
			{
				// While its finger stays inside, up eases climb speed toward heightSpeedMax at
				// rate 3; sliding off the button releases it.
				if(RectForward.Contains(touchPos) &&  forwardFID == touch.fingerId)
				{
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, Time.deltaTime * 3);
					this.transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (forwardFID == touch.fingerId)
				{
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				// Down eases toward heightReverseSpdMax at rate 1 and is ignored while downLimit
				// is set.
				if(RectBack.Contains(touchPos) && backFID == touch.fingerId && !downLimit)
				{
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax, Time.deltaTime * 1);
					this.transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (backFID == touch.fingerId)
				{
					backFID = -1;
					RectBack = RectBackN;
				}
			}
			else if(touch.phase == TouchPhase.Stationary && !Pause.p)
			{
				// Same handling as Moved, so a finger held still keeps climbing or descending.
				if(RectForward.Contains(touchPos) &&  forwardFID == touch.fingerId)
				{
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, Time.deltaTime * 3);
					this.transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (forwardFID == touch.fingerId)
				{
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				if(RectBack.Contains(touchPos) && backFID == touch.fingerId && !downLimit)
				{
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax, Time.deltaTime * 1);
					this.transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (backFID == touch.fingerId)
				{
					backFID = -1;
					RectBack = RectBackN;
				}
			}
			else if(touch.phase == TouchPhase.Ended && !Pause.p) // Ended
			{
				// Lifting a finger releases whichever button it held; speed and magnet act on
				// release.
				if(forwardFID == touch.fingerId)
				{
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				if(backFID == touch.fingerId)
				{
					backFID = -1;
					RectBack = RectBackN;
				}
				if(RectSpeed.Contains(touchPos))
				{
					if(firstTime && speedHint)
					{
						speedHint = false;
						showSpeed = true;
						firstTime = false;
					}
					RectSpeed = RectSpeedP;
					// Cycles by exact match with the public fields, e.g. with defaults 20 → 35 →
					// 50 → 20.
					if(speedmax == minSpeed)
					{
						speedmax = medSpeed;
						speedTextString = "MED";
					}
					else if(speedmax == medSpeed)
					{
						speedmax = maxSpeed;
						speedTextString = "MAX";
					}
					else if(speedmax == maxSpeed)
					{
						speedmax = minSpeed;
						speedTextString = "MIN";
					}
				}
				if(magnetRect.Contains(touchPos))
				{
					// The magnet closes only when nothing is attached, and opens only when no
					// collider lies within 4 units below it.
					if(openMagnet && !attached)
					{
						openMagnet = false;
						magnetOpened = false;
					}
					else if(!openMagnet && !Physics.Raycast(magnet.position, -magnet.up,4f))
					{
						openMagnet = true;
					}
					magnetRect = magnetRectP;
				}
			}
			else if(touch.phase == TouchPhase.Canceled && !Pause.p)
			{
				if(forwardFID == touch.fingerId)
				{
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				if(backFID == touch.fingerId)
				{
					backFID = -1;
					RectBack = RectBackN;
				}
				if(RectSpeed.Contains(touchPos))
				{
					RectSpeed = RectSpeedP;
				}
			}
		}
		// With no button held, vertical speed eases to zero and snaps to 0 inside ±0.1 so the
		// easing ends; downLimit makes the easing five times faster.
		if(forwardFID == -1 && backFID == -1)
		{
			bool settling = true;
			int timeLeap = 1;
			if(downLimit)
				timeLeap = 5;
			if(currentHeightSpd <= 0.1f && currentHeightSpd >= -0.1f)
			{
				currentHeightSpd = 0f;
				settling = false;
			}
			if(settling)
			{
				currentHeightSpd = Mathf.Lerp(currentHeightSpd, 0, Time.deltaTime * timeLeap);
			}

			this.transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
		}

		// A layer-12 hit within 2.5 units below, with |currentSpeed| under 1, holds the helicopter
		// still so tilting cannot drive it along the ground.
		int layerMask = 1 << 12;
		move = true;
		if(Physics.Raycast(this.transform.position, Vector3.down, 2.5f, layerMask) && currentSpeed < 1.0f && currentSpeed > -1.0f)
		{
			move = false;
			currentSpeed = 0f;
		}
		
		// Android reads AccelerometerCalibrator.CalliberatedInput; other platforms read the
		// Horizontal and Vertical axes.
		input = Application.platform == RuntimePlatform.Android ? AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
		
		if(fly && move)
		{
			// Roll eases toward -35 degrees times input.x.
			rot.z = Mathf.LerpAngle(rot.z, input.x * -35f, Time.deltaTime * 2);

			if(Application.isMobilePlatform)
			{
				// Mobile tilt splits at |y| = 0.875; below it, forward target is speedmax * (0.875
				// - |y|) / 0.875, e.g. 0.4375 at MED gives 17.5; above it, reverse scales, e.g.
				// 1.0 gives -5.
				float speedy = Mathf.Abs(input.y);
				if(speedy >= 0.875f)
				{
					currentSpeed = Mathf.Lerp(currentSpeed, reverseSpeedMax * ((speedy - 0.875f)/0.125f) , Time.deltaTime);
					this.transform.Translate(Vector3.forward * Time.deltaTime * (currentSpeed));
				}
				else if (speedy < 0.875f && speedy >= 0)
				{
					currentSpeed =  Mathf.Lerp(currentSpeed,speedmax * ((0.875f - speedy)/0.875f), Time.deltaTime);
					this.transform.Translate(Vector3.forward * Time.deltaTime * (currentSpeed));
				}		
			}
			else
			{
				// Desktop target speed is speedmax * input.y, so full back gives -speedmax.
				float speedy = input.y;
				currentSpeed =  Mathf.Lerp(currentSpeed,speedmax * speedy, Time.deltaTime);
				this.transform.Translate(Vector3.forward * Time.deltaTime * (currentSpeed));
			}
			if(input.x != 0)
			{
				// The target is always 40 * input.x past the current yaw, so heading keeps turning
				// while tilted.
				rot.y = Mathf.LerpAngle(rot.y, input.x * 40f + rot.y,Time.deltaTime * 2);
			}
		}

		this.transform.localEulerAngles = rot;

		downLimit = false;
		if(magnet.localPosition.y != 0)
		{
			RaycastHit hit;
			if(Physics.Raycast(magnet.position, -magnet.up, out hit, 4f))
			{
				if(!attached)
				{
					if(hit.collider.tag != "Target")
					{
						downLimit = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Barrier hits set bound, which shows the Blockage texture, and play no crash sound.
	/// </summary>
	void OnCollisionEnter(Collision col) {

		bool crash = true;
		if (col.gameObject.tag == "Barrier") {
			bound = true;
			crash = false;
		}
		// With the magnet not open, any contact with normal.y ≥ 0.9 counts as flat ground; slow
		// vertical and horizontal speed there lands and stops the engine.
		if (col.collider.tag != "Barrier" && !magnetOpened) {
			foreach(ContactPoint contact in col.contacts)
			{
				if(contact.normal.y >= 0.9f)
				{
					crash = false;
				}
			}
			if(currentHeightSpd >= -3f && currentSpeed < 3f && currentSpeed > -3f && crash == false)
			{
				this.start = false;
				currentSpeed = 0;
				currentHeightSpd = 0;
				fly = false;
				fixedPosition = this.transform.position;
			}
			else if(currentSpeed > 3 || currentSpeed < -3 || currentHeightSpd < -3f)
			{
				this.gameObject.GetComponent<DamageManager>().ApplyDamage(300, col.gameObject);
				crash = true;
			}
		} else if(col.gameObject.tag != "Barrier") {
			if(this.currentSpeed < blastSpeed) 
			{
				this.gameObject.GetComponent<DamageManager>().ApplyDamage( 200, col.gameObject);
			}
			else 
			{
				this.gameObject.GetComponent<DamageManager>().ApplyDamage( 1000, col.gameObject);
			}
		}
		if(crash && audio.enabled)
		{
			audio.PlayOneShot(collisionFX);
		}
	}

	/// <summary>
	/// Any collision ending clears bound.
	/// </summary>
	void OnCollisionExit(Collision other) {
		bound = false;
	}

	void OnGUI()
	{
		// The start button is drawn only while stopped, blinking during the first-run tutorial.
		if(!start)
		{
			if(showStart && firstTime)
			{
				GUI.DrawTexture(RectStart, startT);
			}
			else if(!firstTime)
			{
				GUI.DrawTexture(RectStart, startT);
			}
			
		}
		
		if(!Pause.p)
		{
			if(firstTime)
			{
				if(showUp)
					GUI.DrawTexture(RectForward, Forward);
				GUI.DrawTexture(RectBack, Back);
				if(showSpeed)
					GUI.DrawTexture(RectSpeed, speedT);
			}
			else
			{
				GUI.DrawTexture(RectForward, Forward);
				GUI.DrawTexture(RectBack, Back);
				GUI.DrawTexture(RectSpeed, speedT);
			}

			if(start)
			{
				GUI.DrawTexture(magnetRect, magnetT);
			}

			// Speed mode label is drawn over the speed button's normal rect.
			GUI.Label(new Rect((Screen.width * 0.8485f), (Screen.height * 0.550f), (Screen.height * 0.175f), (Screen.height * 0.175f)), speedTextString, speedText);

			if(bound)
				GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * 0.375f, Screen.width * 0.30f, Screen.width * 0.30f), Blockage);
		}
	}
}
