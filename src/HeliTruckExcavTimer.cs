/*
 * Runs the level countdown and briefly shows an objective message chosen by
 * LevelControl.currentState. The countdown is kept in static fields so other scripts can set and
 * start it. Update decrements it and calls GameOver once it reaches zero, and OnGUI shows the
 * whole seconds left.
 */
using UnityEngine;

public class HeliTruckExcavTimer : MonoBehaviour {
	
	public static float timer;
	public static bool startTimer;
	public GUIStyle timerStyle;
	public GameObject objectiveText;
	
	/// <summary>
	/// Cached in Awake, which runs before Start, from this same GameObject.
	/// </summary>
	Pause pause;
	
	float textTimer;

	// Use this for initialization
	void Start () {
		startTimer = false;
		
		textTimer = 0.0f;
		
		timerStyle.fontSize = (Screen.width * 65) / 1000;
		
		objectiveText.SetActive(false);
		
		if(LevelControl.currentState == 1)
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Use Heli's Magnet to pick up the Shipping Container. Take it and drop it in its destination zone";
		}
		else if(LevelControl.currentState == 2)
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Take the Truck to its Destination zone";
		}
		else
		{
			objectiveText.GetComponent<UnityEngine.UI.Text>().text = "Clear the Road and Load Snow onto the Trailer";
		}
	}

	void Awake()
	{
		pause = gameObject.GetComponent<Pause>();
	}
	
	// Update is called once per frame
	void Update () {		
		if(startTimer && !Pause.p)
		{
			timer -= Time.deltaTime;
		}
		
		// This check ignores startTimer, so it fires whenever timer is at or below zero and
		// Pause.p is false. It freezes time before calling GameOver.
		if(timer <= 0.0f && !Pause.p)
		{
			startTimer = false;
			Time.timeScale = 0.0f;
			pause.GameOver();
		}
		
		textTimer += Time.deltaTime;
		
		// textTimer uses scaled time, so it stands still while timeScale is 0. The objective text
		// shows from 1.5 to 10 seconds of running time.
		if(textTimer >= 1.5f && textTimer < 10.0f && objectiveText.activeInHierarchy == false)
		{
			objectiveText.SetActive(true);
		}
		else if(textTimer >= 10.0f && objectiveText.activeInHierarchy == true)
		{
			objectiveText.SetActive(false);
		}
	}
	
	void OnGUI()
	{
		// FloorToInt drops the fraction, so 12.7 seconds left displays as 12.
		if(startTimer && !Pause.p)
			GUI.Label(new Rect(Screen.width *0.35f, Screen.height * 0.0f, Screen.width * 0.3f, Screen.width * 0.15f), "" + Mathf.FloorToInt(timer), timerStyle);
	}
}
