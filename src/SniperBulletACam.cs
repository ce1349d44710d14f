/*
 * Drives a slow-motion bullet camera toward a raycast hit. Start hides the first-person and gun
 * cameras and cuts time by a factor of 70. Update eases time back up, spins the bullet and sums
 * the distance it travels; near the hit point it detaches myCam to swing toward the target while
 * slowing time again. When the travelled distance reaches the hit distance, it plays the hit
 * sound, spawns blood and reports a head or body shot. setBack restores normal time 3.5 seconds
 * later and sets the level result.
 */
using UnityEngine;

public class SniperBulletACam : MonoBehaviour 
{
	public GameObject myCam;
	public GameObject bloodEffect;
	public AudioClip hitFX;
	Camera FPSMain,gunView;
	Vector3 rotationAngle,camLerpPos;
	Vector3 previousPos;
	Vector3 currentPos;
	float initialMaxDeltaTime;
	float distanceCovered;
	RaycastHit target;
	bool stopCam = false, targetHit=false, stopTimeLerp = false;
	
	// Use this for initialization
	void Start () 
	{
		previousPos = transform.position;
		currentPos = transform.position;
		FPSMain.enabled = false;
		gunView.enabled = false;
		stopTimeLerp = false;
		camLerpPos = Vector3.zero;
		stopCam = false;
		targetHit = false;
		rotationAngle = new Vector3(0f,0f,360f);
		
		Time.timeScale /= 70;
		// The physics step follows timeScale so physics keeps pace with slowed time; at timeScale
		// 1/70 it becomes about 0.00029 seconds.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		initialMaxDeltaTime = Time.maximumDeltaTime;
		Time.maximumDeltaTime /= 70;
	}
	/// <summary>
	/// Runs before Start, so both cameras are found before Start disables them.
	/// </summary>
	void Awake()
	{
		FPSMain = GameObject.Find("FPSCamera").camera;
		gunView = GameObject.Find("GunView").camera;
	}
	// Update is called once per frame
	void Update () 
	{
		
		currentPos = transform.position;
		distanceCovered += Vector3.Distance(currentPos,previousPos);
	
		if(!stopCam && !stopTimeLerp)
		{
			Time.timeScale = Mathf.Lerp(Time.timeScale, 3.5f, Time.deltaTime * 0.8f);
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
		}
		transform.Rotate(rotationAngle * Time.deltaTime * 0.75f);
		// target must already be set through SetTarget, since this reads its point and distance.
		if(Vector3.Distance(transform.position,target.point) <= 7.5f && !stopCam)
		{
			stopCam = true;
			myCam.transform.parent = null;
			camLerpPos = myCam.transform.position + new Vector3(0,4,5);
		}
		if(stopCam)
		{
			if(!stopTimeLerp)
			{
				Time.timeScale = Mathf.Lerp(Time.timeScale,0.5f,Time.deltaTime * 5);
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
			}
			myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation,Quaternion.LookRotation(target.transform.position - myCam.transform.position),Time.deltaTime);
			myCam.transform.position = Vector3.Slerp(myCam.transform.position,camLerpPos,Time.deltaTime);
			
		}
		if( distanceCovered >= target.distance && !targetHit)
		{
			audio.PlayOneShot(hitFX);
			// Invoke counts scaled time, so the delay stretches while timeScale is below 1.
			Invoke("setBack",3.5f);
			targetHit = true;
			GameObject blood = (GameObject)Instantiate(bloodEffect,transform.root.position,transform.root.rotation);
			// Parenting the blood to the hit object makes it move with the target until it is
			// destroyed.
			blood.transform.parent = target.transform;
			
			string tag;
			if(target.collider.tag == "Head")
				tag = "Head Shot";
			else tag = "Body Shot";
			
			if(tag == "Head Shot")
				target.transform.root.GetComponent<AnimalBehavior>().GotHit(tag,"Head");
			else
			 	target.transform.root.GetComponent<AnimalBehavior>().GotHit(tag,"Body");
			
			
			Destroy(blood,2.0f);
		}
		
		previousPos = transform.position;
	}
	
	void setBack()
	{
		stopTimeLerp = true;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
		
		// Clears the level when AnimalBehavior reports a head shot on a Head collider or a body
		// shot on a Body collider; any other outcome ends the game.
		if(target.transform.root.GetComponent<AnimalBehavior>().headShot && target.collider.tag == "Head")
		{
			GamePlayScript.levelClear = true;
		}
		else if(target.transform.root.GetComponent<AnimalBehavior>().bodyShot && target.collider.tag == "Body")
		{
			GamePlayScript.levelClear = true;
		}
		else
		{	
			GamePlayScript.gameOver = true;
		}
	}
	public void SetTarget(RaycastHit hit)
	{
		target = hit;
	}
}
