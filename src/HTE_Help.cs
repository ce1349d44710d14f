/*
 * Shows a help panel at the start of a scene, with play frozen until the player closes it. Start
 * picks the player object and help panel from LevelControl.currentState. If the "NoHelp"
 * preference is 0, which is also the value when it was never set, Start disables the player's
 * control components and the Pause component, hides the camera views, shows the panel and sets
 * timeScale to 0. Otherwise it goes straight to the running state. Either OnGUI button enables
 * everything again, and "Do Not Show Again" also saves NoHelp=1 so later scenes skip the panel.
 */
using UnityEngine;

public class HTE_Help : MonoBehaviour {
	public GUIStyle button;
	public GameObject plane;
	private GameObject player, canvas;
	/// <summary>
	/// Indexed by state: index 0 for state 1, index 1 for state 2, and index 2 for any other value.
	/// </summary>
	public GameObject[] players = new GameObject[3];
	public GameObject[] panels = new GameObject[3];
	/// <summary>
	/// Controls whether OnGUI draws the buttons. It becomes false once play is running.
	/// </summary>
	private bool show = true;
	// Use this for initialization
	void Start () {
		
		if(LevelControl.currentState == 1)
		{
			player = players[0];
			canvas = panels[0];
		}
		
		else if(LevelControl.currentState == 2)
		{
			player = players[1];
			canvas = panels[1];
		}
		
		else
		{
			player = players[2];
			canvas = panels[2];
		}
		
		
		if(PlayerPrefs.GetInt("NoHelp") == 0)
		{
			// Each component is toggled only if the player has it, so one script works for any of
			// the player objects.
			if(player.GetComponent<RadarSystem>())
			{
				player.GetComponent<RadarSystem>().enabled = false;
			}
			if(player.GetComponent<HeliController>())
			{
				player.GetComponent<HeliController>().enabled = false;
			}
			if(player.GetComponent<DamageManager>())
			{
				player.GetComponent<DamageManager>().enabled = false;
			}
			if(player.GetComponent<CanControlScript>())
			{
				player.GetComponent<CanControlScript>().enabled = false;
			}
			if(player.GetComponent<ExcavatorOperationScript>())
			{
				player.GetComponent<ExcavatorOperationScript>().enabled = false;
			}
			
			plane.GetComponent<Pause>().enabled = false;
			SmoothFollowBB.show = false;
			ExcavCam.show = false;
			
			if(!canvas.activeInHierarchy)
			{
				canvas.SetActive(true);
			}
			// Freezes play while the help is up. OnGUI still runs, so the Close buttons keep
			// working.
			Time.timeScale = 0;
			show = true;
		}
		else
		{
			if(player.GetComponent<RadarSystem>())
			{
				player.GetComponent<RadarSystem>().enabled = true;
			}
			if(player.GetComponent<HeliController>())
			{
				player.GetComponent<HeliController>().enabled = true;
			}
			if(player.GetComponent<DamageManager>())
			{
				player.GetComponent<DamageManager>().enabled = true;
			}
			if(player.GetComponent<CanControlScript>())
			{
				player.GetComponent<CanControlScript>().enabled = true;
			}
			if(player.GetComponent<ExcavatorOperationScript>())
			{
				player.GetComponent<ExcavatorOperationScript>().enabled = true;
			}
			
			plane.GetComponent<Pause>().enabled = true;
			// These static flags start the timer and shooting and show the cameras. The same steps
			// run again in both buttons.
			HeliTruckExcavTimer.startTimer = true;
			SmoothFollowBB.show = true;
			ExcavCam.show = true;
			FireScript.started = true;
			
			if(canvas.activeInHierarchy)
			{
				canvas.SetActive(false);
			}
			Time.timeScale = 1;
			show = false;
		}
		
		// Scales with width using integer math. At 1080 px wide the size is 1080*30/1000 = 32.
		button.fontSize = (Screen.width * 30)/1000;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	
	void OnGUI () {
		if(show)
		{
			if(GUI.Button(new Rect((Screen.width*0.1f),(Screen.height*0.85f),(Screen.width*0.35f),(Screen.height*0.075f)), "Close", button))
			{
				if(player.GetComponent<RadarSystem>())
				{
					player.GetComponent<RadarSystem>().enabled = true;
				}
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = true;
				}
				if(player.GetComponent<DamageManager>())
				{
					player.GetComponent<DamageManager>().enabled = true;
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = true;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = true;
				}
				
				plane.GetComponent<Pause>().enabled = true;
				HeliTruckExcavTimer.startTimer = true;
				SmoothFollowBB.show = true;
				ExcavCam.show = true;
				FireScript.started = true;
				
				if(canvas.activeInHierarchy)
				{
					canvas.SetActive(false);
				}
				
				Time.timeScale = 1;
				show = false;
			}
			if(GUI.Button(new Rect((Screen.width*0.55f),(Screen.height*0.85f),(Screen.width*0.35f),(Screen.height*0.075f)), "Do Not Show Again", button))
			{
				// Saved before the panel closes, so the next Start reads 1 and skips the help.
				PlayerPrefs.SetInt("NoHelp", 1);
				if(player.GetComponent<RadarSystem>())
				{
					player.GetComponent<RadarSystem>().enabled = true;
				}
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = true;
				}
				if(player.GetComponent<DamageManager>())
				{
					player.GetComponent<DamageManager>().enabled = true;
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = true;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = true;
				}
				
				plane.GetComponent<Pause>().enabled = true;
				HeliTruckExcavTimer.startTimer = true;
				SmoothFollowBB.show = true;
				ExcavCam.show = true;
				FireScript.started = true;
				
				if(canvas.activeInHierarchy)
				{
					canvas.SetActive(false);
				}
				
				Time.timeScale = 1;
				show = false;
			}
		}
	}
}
