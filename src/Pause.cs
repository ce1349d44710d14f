/*
 * Runs a level's pause, game-over and mission-complete overlays and the on-screen pause button.
 * Update toggles pause from the Escape key or a touch on the button. pause() and unpause() freeze
 * or restore time, audio and the player's control components, while GameOver() and
 * Missioncomplete() disable the same components and open their dialogs. The public static flags
 * are shared with other scripts and decide which menu OnGUI draws. Start resets them on each scene
 * load because statics outlive the scene. Menu, Restart and next leave the level through scene
 * loads and PlayerPrefs keys.
 */
using UnityEngine;

public class Pause : MonoBehaviour 
{
	/// <summary>
	/// True whenever any overlay is open. It is set by pause(), GameOver() and Missioncomplete(),
	/// and cleared only by unpause(). OnGUI shows the full-screen panel while it is set.
	/// </summary>
	public static bool p; 
	public static bool Gameover;
	public static bool MissionComplete;
	/// <summary>
	/// Only read here: while it is set, GameOver() does nothing.
	/// </summary>
	public static bool missionCompleting;
	Texture2D panel;
	
	Texture2D pauseT;
	public GUIStyle heading,button;
	
	public GameObject PauseMenu,GameOverDialog,MissionCompdialog, bgBars;
	
	public AudioClip click;
	
	Rect pauseRect;
	/// <summary>
	/// Normal and pressed bounds of the pause button. The pressed one is larger and shifted so the
	/// icon grows under a finger, and pauseRect holds whichever is current.
	/// </summary>
	Rect pauseRectN, pauseRectP;
	
	void Awake()
	{
		// Textures are loaded by name from a Resources folder; a missing asset gives null.
		button.normal.background = Resources.Load("emt@",typeof(Texture2D)) as Texture2D;
		button.hover.background = Resources.Load("emt hor@",typeof(Texture2D)) as Texture2D;
		panel = Resources.Load("box@",typeof(Texture2D)) as Texture2D;
		
		pauseT = Resources.Load("PAUSE@",typeof(Texture2D)) as Texture2D;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(GoogleAnalyticsV3.instance != null)
		GoogleAnalyticsV3.instance.LogScreen("Level" + PlayerPrefs.GetInt("LoadedLevel").ToString());
		
		// Integer arithmetic scales the fonts with screen width. For example, 1280 pixels gives
		// 1280*60/1000 = 76 for the heading and 44 for the buttons.
		heading.fontSize = Screen.width*60/1000;
		button.fontSize = Screen.width*35/1000;
		// -1 keeps the device screen from dimming during play.
		Screen.sleepTimeout = -1;
		// Statics persist across scene loads, so a restart or next level would otherwise inherit
		// the previous level's flags.
		p = false;
		Gameover = false;
		MissionComplete = false;
		missionCompleting = false;
		
		pauseRectN = new Rect(Screen.width*0.05f,Screen.height*0.025f,Screen.width*0.1f,Screen.width*0.1f);
		pauseRectP = new Rect(Screen.width*0.04f,Screen.height*0.04f,Screen.width*0.12f,Screen.width*0.12f);
		
		pauseRect = pauseRectN;
		
		if(PlayerPrefs.GetString("Sound") == "FALSE")
			AudioListener.volume = 0;
		else AudioListener.volume = 1;
		
		// State 3 hides the background bars, and unpause() keeps the same rule when it re-enables
		// them.
		if(LevelControl.currentState == 3) bgBars.SetActive(false);
		
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		 {
		     if(p)
			 unpause();
		     else 
			 if(!p)
			 	pause();
		     
		 }
		
		
		// The button shows as pressed while a touch is over it, and it toggles pause when that
		// touch ends inside it.
		foreach(Touch t in Input.touches)
		{
			// Touch positions count y from the bottom while GUI rects count from the top, so y is
			// flipped. On a 1080-high screen a touch at y 1000 becomes 80, near the button at the
			// top.
			Vector2 pos = new Vector2(t.position.x,Screen.height-t.position.y);
			if(pauseRect.Contains(pos))
			{
				pauseRect = pauseRectP;
				if(t.phase == TouchPhase.Ended)
				{
					if(!p)
						pause();
					else unpause();
				}
			}
			else pauseRect = pauseRectN;
			
		}
		// With no touches the button falls back to its normal size, since the loop above cannot
		// reset it.
		if(Input.touchCount == 0)
			pauseRect = pauseRectN;
	}
	/// <summary>
	/// Freezes gameplay: timeScale 0 stops scaled time, each player component found is disabled
	/// along with its audio, global audio is paused and the pause menu is shown. The "Pause" key
	/// and the click happen even when a game-over or mission-complete state blocks the rest.
	/// </summary>
	public void pause()
	{
		PlayerPrefs.SetInt("Pause",1);
		// The click plays when the int key "sound" is 1, which is also the value read when the key
		// was never set.
		if(PlayerPrefs.GetInt("sound",1) == 1)
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		if( !Gameover &&  !MissionComplete)
		{
			Time.timeScale = 0;
			p = true;
		
		
			// Each component is checked on its own, so a player carrying any mix of heli, can or
			// excavator controls is handled.
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(player)
			{
				if(player.GetComponent<RadarSystem>())
					player.GetComponent<RadarSystem>().enabled = false;
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = false;
					player.GetComponent<HeliController>().heliAudio.enabled = false;
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = false;
					player.GetComponent<CanControlScript>().playerAudio.audio.enabled = false;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = false;
					player.audio.enabled = false;
				}
			}
		
			bgBars.SetActive(false);
			AudioListener.pause = true;
			PauseMenu.SetActive(true);
		}
	}
	
	/// <summary>
	/// Reverses pause() for the same components. It does nothing after game over or mission
	/// complete, so Escape or a button touch, which call it because p is true, leave those dialogs
	/// open.
	/// </summary>
	public void unpause()
	{
		if( !Gameover &&  !MissionComplete)
		{
			Time.timeScale = 1;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(player)
			{
				if(player.GetComponent<RadarSystem>())
					player.GetComponent<RadarSystem>().enabled = true;
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = true;
					player.GetComponent<HeliController>().heliAudio.enabled = true;
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = true;
					player.GetComponent<CanControlScript>().playerAudio.audio.enabled = true;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = true;
					player.audio.enabled = true;
				}
			}
			
			AudioListener.pause = false;
			p = false;
			PauseMenu.SetActive(false);
			// Same rule as Start: the bars stay hidden in state 3.
			if(LevelControl.currentState != 3)
				bgBars.SetActive(true);
		}
	}
	
	public void Resume()
	{
		if(PlayerPrefs.GetInt("sound",1) == 1)
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		
		unpause();
	}
	
	public void Menu()
	{
		// Time is reset here as well as in unpause(), because unpause() skips everything after a
		// mission complete, which left timeScale at 0.
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt("sound",1) == 1)
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		
		// An unset "NeverShowRate" reads as 0, so the rate flag is raised unless that key holds a
		// nonzero value.
		if(PlayerPrefs.GetInt("NeverShowRate") == 0)
			PlayerPrefs.SetString("RateUs","TRUE");
		
		unpause();
		Application.LoadLevel("HTE_MainMenu");
		
	}
	
	public void Restart()
	{
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt("sound",1) == 1)
			AudioSource.PlayClipAtPoint(click,new Vector3(0,0,0));
		
		unpause();
		
		LevelControl.currentState = 0;
		// Loads the scene whose build index is one below the current one, after resetting the
		// level state to 0.
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	public void next()
	{
		Time.timeScale = 1;
		unpause();
		
		// Advances the "CurrentLevel" name by one step, so "Level_3" becomes "Level_4". The break
		// keeps it to a single step, and names outside Level_1 to Level_10 stay unchanged.
		for(int i=1;i<=10;i++)
		{
			if(PlayerPrefs.GetString("CurrentLevel") == ("Level_" + i.ToString()))
			{
				PlayerPrefs.SetString("CurrentLevel","Level_" + (i+1).ToString());
				break;
			}
		}
		
		LevelControl.currentState = 0;
			// "LoadedLevel" is raised by one independently of the name above; an unset key reads 0
			// and becomes 1.
			PlayerPrefs.SetInt("LoadedLevel",PlayerPrefs.GetInt("LoadedLevel") + 1);
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	
	/// <summary>
	/// Opens the game-over dialog once, disables the player the same way pause() does, and sets p
	/// so OnGUI draws the game-over menu. timeScale is left as it is.
	/// </summary>
	public void GameOver()
	{
		// Repeated calls after the first, and any call while missionCompleting is set, are
		// ignored.
		if( !Gameover && !missionCompleting)
		{
			GameOverDialog.SetActive(true);
			if(!Gameover) PlayerPrefs.SetInt("GameOver",1);
			Gameover = true;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(player)
			{
				if(player.GetComponent<RadarSystem>())
					player.GetComponent<RadarSystem>().enabled = false;
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = false;
					player.GetComponent<HeliController>().heliAudio.enabled = false;
					// The heli animation is stopped only when LevelControl.reverse is set and the
					// state is 1.
					if(LevelControl.reverse && LevelControl.currentState == 1)
						player.GetComponent<HeliController>().StopAnimation();
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = false;
					player.GetComponent<CanControlScript>().playerAudio.audio.enabled = false;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = false;
					player.audio.enabled = false;
				}
				
			}
			bgBars.SetActive(false);
			p = true;
		}
		
	}
	
	/// <summary>
	/// Ignored while paused or after game over, since those leave p or Gameover set. The first call
	/// freezes time, shows the dialog, disables the player and unlocks the next level.
	/// </summary>
	public void Missioncomplete()
	{
		if(!p && !Gameover)
		{
		 	Time.timeScale = 0;
			MissionCompdialog.SetActive(true);
			// The "LevelClear" key is written only on the first completion.
			if(!MissionComplete)PlayerPrefs.SetInt("LevelClear",1);
			MissionComplete = true;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(player)
			{
				if(player.GetComponent<RadarSystem>())
					player.GetComponent<RadarSystem>().enabled = false;
				if(player.GetComponent<HeliController>())
				{
					player.GetComponent<HeliController>().enabled = false;
					player.GetComponent<HeliController>().heliAudio.enabled = false;
					if(LevelControl.reverse && LevelControl.currentState == 1)
						player.GetComponent<HeliController>().StopAnimation();
				}
				if(player.GetComponent<CanControlScript>())
				{
					player.GetComponent<CanControlScript>().enabled = false;
					player.GetComponent<CanControlScript>().playerAudio.audio.enabled = false;
				}
				if(player.GetComponent<ExcavatorOperationScript>())
				{
					player.GetComponent<ExcavatorOperationScript>().enabled = false;
					player.audio.enabled = false;
				}
				
			}
			// Unlocks the level after the loaded one: "LoadedLevel" 3 sets "UnlockedLevel4" to
			// "TRUE". Level 8 and above unlock nothing through this loop.
			for(int i=1;i<=8;i++)
			{
				if(PlayerPrefs.GetInt("LoadedLevel") == i)
				{
					PlayerPrefs.SetString(("UnlockedLevel" + (i+1).ToString()),"TRUE");
				}
			}
			// The same unlock from the "CurrentLevel" name, so "Level_9" sets "UnlockedLevel10".
			for(int i=1;i<=9;i++)
			{
				if(PlayerPrefs.GetString("CurrentLevel") == ("Level_" + i.ToString()))
				{
					PlayerPrefs.SetString(("UnlockedLevel" + (i+1).ToString()),"TRUE");
				}
			}
			bgBars.SetActive(false);
			p=true;
		}
	}
	
	/// <summary>
	/// With p set, draws a full-screen panel and one menu, chosen in the order mission complete,
	/// game over, pause. Otherwise it draws only the pause button icon at its current rect.
	/// </summary>
	void OnGUI()
	{
		if(p)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height),panel);
		
			if(MissionComplete)
			{
				// "LoadedLevel" 8 counts as the final level: the heading reads GAME COMPLETE and
				// no NEXT button is drawn.
				if(PlayerPrefs.GetInt("LoadedLevel")!=8)
					GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"MISSION COMPLETE",heading);
				else GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME COMPLETE",heading);
				
				if(PlayerPrefs.GetInt("LoadedLevel")!=8)
				{
					if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.325f,Screen.width*0.4f,Screen.height*0.1f),"NEXT", button)){
					   next();
					}
				
				}
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.475f,Screen.width*0.4f,Screen.height*0.1f),"RESTART", button)){
				   Restart();
				}
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.625f,Screen.width*0.4f,Screen.height*0.1f),"MENU", button)){
				   Menu();
				}
			}
			else if(Gameover)
			{
				GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME OVER",heading);
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.4f,Screen.width*0.4f,Screen.height*0.1f),"RESTART", button)){
				   Restart();
				}
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.55f,Screen.width*0.4f,Screen.height*0.1f),"MENU", button)){
				   Menu();
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.245f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),"GAME PAUSED",heading);
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.325f,Screen.width*0.4f,Screen.height*0.1f),"RESUME", button)){
				   // RESUME calls unpause() directly, so unlike Resume() no click sound plays.
				   unpause();
				}
				
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.475f,Screen.width*0.4f,Screen.height*0.1f),"RESTART", button)){
				   Restart();
				}
				if(GUI.Button(new Rect(Screen.width*0.2875f,Screen.height*0.625f,Screen.width*0.4f,Screen.height*0.1f),"MENU", button)){
				  Menu();
				}
				
			}
			
		}
		else
		{
			// Update switches pauseRect between the normal and pressed bounds.
			GUI.DrawTexture(pauseRect,pauseT);
		}
	}
}
