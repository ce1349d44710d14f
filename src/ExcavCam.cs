/*
 * Moves a camera between three points when the on-screen camera icon is tapped, easing toward the
 * chosen point and always facing the root object.
 */
using UnityEngine;

public class ExcavCam : MonoBehaviour {
	
	private Vector3 targetPosition;
	private Vector3 currentPosition;
	public Transform[] excavCamPoints = new Transform[3];
	
	private Texture2D camT;
	public static bool show = true;
	
	private Rect camRect;
	private Rect camRectP;
	private Rect camRectN;
	private int camPos;
	
	// Use this for initialization
	void Start () {
		camPos = 0;
		
		currentPosition = excavCamPoints[0].position;
		
		camRectN = new Rect(Screen.width * 0.85f , Screen.height * 0.025f , Screen.width * 0.1f , Screen.width * 0.1f);
		camRectP = new Rect(Screen.width * 0.8375f , Screen.height * 0.0125f , Screen.width * 0.125f , Screen.width * 0.125f);
		camRect = camRectN;
	}
	
	void Awake(){
		camT = Resources.Load("CAMERA@", typeof(Texture2D)) as Texture2D;
	}
	
	void LateUpdate () {
		
		// Each frame closes deltaTime*2 of the remaining gap, so the camera slows as it nears the
		// point.
		currentPosition = new Vector3(Mathf.Lerp(currentPosition.x , targetPosition.x , Time.deltaTime * 2),
			Mathf.Lerp(currentPosition.y , targetPosition.y , Time.deltaTime * 2),
			Mathf.Lerp(currentPosition.z , targetPosition.z , Time.deltaTime * 2));
		
		transform.position = currentPosition;
		
		transform.LookAt(transform.root);
	}
	
	void Update(){
		
		camRect = camRectN;
		
		foreach(Touch touch in Input.touches){ 
			// Touch y grows upward while GUI rects grow downward, so y is flipped before the hit
			// test.
			Vector2 point = new Vector2(touch.position.x , Screen.height - touch.position.y);
			if(camRect.Contains(point) && touch.phase == TouchPhase.Ended && !Pause.p && show){
				camPos ++;
				if(camPos >=3){
					camPos = 0;
				}
				// The larger pressed rect is drawn for that frame only; the next Update restores
				// the normal one.
				camRect = camRectP;
			}
		}
		
		targetPosition = excavCamPoints[camPos].position;
		
	}
	
	void OnGUI(){
		if(!Pause.p && show){
		GUI.DrawTexture(camRect , camT);
		}
	}
}
