/*
 * Keeps a camera behind and above the object tagged Player, cycling among three distance and
 * height presets from a touch button or the C key. Update picks the preset and eases the smoothed
 * values toward it. LateUpdate then places the camera from those values after the target has
 * moved.
 */
using UnityEngine;

public class SmoothFollowBB : MonoBehaviour 
{
	Transform target;
	
	public float distance = 15f;
	public float height = 1f;
	
	Texture2D camButtonT;
	Rect camRect;
	Rect camRectP, camRectN;
	
	public static bool show = true;
	
	void Awake()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		
		camButtonT = Resources.Load("CAMERA@",typeof(Texture2D)) as Texture2D;
	}
	
	// Use this for initialization
	void Start () 
	{
		camRectN = new Rect(Screen.width*0.85f,Screen.height*0.025f,Screen.width*0.1f,Screen.width*0.1f);
		camRectP = new Rect(Screen.width*0.8375f,Screen.height*0.0125f,Screen.width*0.125f,Screen.width*0.125f);
		camRect = camRectN;
	
		dist = distance;
		ht = height;
		
		camPos = 0;
		angle = 0;
		
		lerpDist = dist;
		lerpHeight = ht;
		lerpAngle = angle;
	}
	/// <summary>
	/// dist, ht and angle are the preset targets; the lerp fields trail them and are what the
	/// camera uses.
	/// </summary>
	private float dist, ht, angle;
	private float lerpDist, lerpHeight, lerpAngle;
	
	private int camPos;
	void LateUpdate()
	{
		// If the target is destroyed, this camera object destroys itself.
		if (!target)
		{
			Destroy(gameObject);
			return;
		}
		
		transform.position = target.position - target.forward * lerpDist + Vector3.up*lerpHeight;
		
		
		transform.LookAt( target );
	}
	
	void Update()
	{
		foreach(Touch t in Input.touches)
		{
			Vector2 pos = new Vector2(t.position.x,Screen.height-t.position.y);
			if(camRect.Contains(pos))
			{
				camRect = camRectP;
				if(t.phase == TouchPhase.Ended)
				{
					camPos++;
				}
			}
			else camRect = camRectN;
		}
		if(Input.touchCount == 0)
			camRect = camRectN;
			
		if(Input.GetKeyDown(KeyCode.C))
			camPos++;
		
		// Cycles 0, 1, 2, then back to 0.
		if(camPos >= 3)
			camPos = 0;
		switch(camPos)
		{
		case 0:	ht = height;
				dist = distance;
				angle = 10;
				break;
		case 1: ht = 8;
				dist = 16;
				angle = 10;
				break;
		case 2: ht = 25;
				dist = 0.25f;
				angle = 3;
				break;
		}
		// Each frame closes a fraction of the gap. At 60 frames per second 2*dt is about 0.033, so
		// going from 15 to 16 units moves about 0.03 units in the first frame.
		lerpDist = Mathf.Lerp(lerpDist,dist,Time.deltaTime*2);
		lerpHeight = Mathf.Lerp(lerpHeight,ht, Time.deltaTime*2);
		lerpAngle = Mathf.Lerp(lerpAngle,angle,Time.deltaTime*3);
	}
	
	void OnGUI()
	{
		if(!Pause.p && show)
			GUI.DrawTexture(camRect,camButtonT);
	}
}
