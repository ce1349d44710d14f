/*
 * Draws the title screen with immediate-mode GUI and handles three views: the main menu, a
 * level-selection grid, and a rating prompt that replaces the main menu while it shows. Start
 * reads saved preferences to set the sound, help and prompt state, and scales font sizes to the
 * screen width. OnGUI rebuilds every control on each call from the play, showStart and rateUs
 * flags. Choices are written to PlayerPrefs, which is how the chosen level and the help setting
 * reach the next scene.
 */
using UnityEngine;

public class HeliMainMenuScript : MonoBehaviour {
	
	public Texture2D screenBG;
	public Texture2D messageBG;
	public GUIStyle playButton;
	public GUIStyle levelButton;
	public GUIStyle levelLocked; 	
	public GUIStyle soundStyle;
	public GUIStyle helpONStyle;
	public GUIStyle helpOFFStyle;
	public GUIStyle helpText;
	public GUIStyle messageButton;
	public GUIStyle heading;
	public AudioClip clickFX;
	public AudioClip backFX;
	/// <summary>
	/// play switches to the level grid, sound mirrors the saved sound setting, and showStart
	/// reveals the START button once a level has been picked.
	/// </summary>
	bool play, sound, showStart;
	bool help;
	/// <summary>
	/// While set, the main menu is hidden and the rating prompt is drawn instead; any of the
	/// prompt's three buttons clears it.
	/// </summary>
	bool rateUs;
	int loadLevel;
	
	// Use this for initialization
	void Start () {
		play = false;
		
		showStart = false;
		
		// The prompt is shown only when the key holds exactly "TRUE". The key is reset straight
		// away, so the prompt appears on one launch of this scene for each time the key is set to
		// "TRUE".
		if(PlayerPrefs.GetString("RateUs") != "TRUE"){
			rateUs = false;	
		}
		
		else 
		{
			rateUs = true;
			PlayerPrefs.SetString("RateUs", "FALSE");
		}
		
		loadLevel = 1;
			
		// Font sizes are thousandths of the screen width, using integer division. At 1280 pixels
		// wide, 1280 * 60 / 1000 gives 76, a factor of 35 gives 44 and a factor of 75 gives 96.
		playButton.fontSize = (Screen.width * 60) / 1000;
		heading.fontSize = (Screen.width * 60) / 1000;
		messageButton.fontSize = (Screen.width * 35) / 1000;
		soundStyle.fontSize = (Screen.width * 45) / 1000;
		helpONStyle.fontSize = (Screen.width * 45) / 1000;
		helpOFFStyle.fontSize = (Screen.width * 45) / 1000;
		helpText.fontSize = (Screen.width * 35) / 1000;
		levelButton.fontSize = (Screen.width * 75) / 1000;
		levelLocked.fontSize = (Screen.width * 75) / 1000;
    	// Only the exact string "FALSE" mutes, so a missing key keeps sound on at full volume.
    	if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			sound = false;
        	AudioListener.volume = 0.0f;
		}
		else
		{
			sound = true;
			AudioListener.volume = 1.0f;
		}
    
    	// A missing key reads as 0, so help defaults to on. Help.Start reads the same key when a
    	// level begins.
    	if(PlayerPrefs.GetInt("NoHelp") == 1)
			help = false;
    	else
			help = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
       	// The background is drawn first on every GUI pass so the later controls appear on top of
       	// it.
       	GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), screenBG);
	
		// The main menu needs both flags clear. A pending rating prompt therefore suppresses the
		// menu buttons and the Escape-to-quit check until it is dismissed.
		if(!play && !rateUs){
		
			if (Input.GetKeyDown(KeyCode.Escape)) {
               	Application.Quit();
			}
			
			// Positions and sizes are fractions of the screen so the layout follows the
			// resolution. PLAY and MORE APPS share the left column at 35% and 55% of the height.
			if(GUI.Button(new Rect(Screen.width * 0.075f, Screen.height * 0.35f, Screen.width * 0.4f, Screen.height * 0.1f), "PLAY", playButton))
			{
	    		play = true;
	    	
		    	audio.PlayOneShot(clickFX);
	    	}
	
    		if(GUI.Button(new Rect(Screen.width * 0.075f, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.1f), "MORE APPS", playButton))
			{
	    		audio.PlayOneShot(clickFX);
	    		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	    	}
	
			// Each sound toggle updates the flag, AudioListener.volume and the saved "Sound" key
			// together, so the next Start restores the same state.
			if(sound)
			{
				if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.9f, Screen.width * 0.05f, Screen.width * 0.055f), "2", soundStyle))
				{
					audio.PlayOneShot(clickFX);
					AudioListener.volume = 0.0f;
					sound = false;
					PlayerPrefs.SetString("Sound", "FALSE");
				}
			}
		
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.9f, Screen.width * 0.05f, Screen.width * 0.055f), "0", soundStyle))
				{
					sound = true;
					PlayerPrefs.SetString("Sound", "TRUE");
					audio.PlayOneShot(clickFX);
					AudioListener.volume = 1.0f;
				}
			}
    
    		// The help toggle saves NoHelp as 1 for off and 0 for on, which are the values
    		// Help.Start checks.
    		GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.025f, Screen.width * 0.1f, Screen.width * 0.05f), "HELP", helpText);
    	
    		if(help)
    		{
    			if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.025f, Screen.width * 0.065f, Screen.width * 0.05f), "ON", helpONStyle))
				{
					help = false;
					PlayerPrefs.SetInt("NoHelp", 1);
					audio.PlayOneShot(clickFX);					
				}
    		}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.025f, Screen.width * 0.065f, Screen.width * 0.05f), "OFF", helpOFFStyle))
				{
					help = true;
					PlayerPrefs.SetInt("NoHelp", 0);
					audio.PlayOneShot(clickFX);					
				}					
			}
    	}
	
		else if(play)
		{
			// Level 1 is always selectable. A pick only records the level name in CurrentLevel and
			// reveals START, so the player can change the choice before starting.
			if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "1", levelButton))
			{
				audio.PlayOneShot(clickFX);
				PlayerPrefs.SetString("CurrentLevel", "Level_1");		
				showStart = true;
			}
	
			// Levels 2 to 10 follow one pattern: a button if UnlockedLevelN holds exactly "TRUE",
			// otherwise a non-clickable label in the locked style in the same rectangle. The grid
			// has five columns at 20%, 32.5%, 45%, 57.5% and 70% of the width, each 10% wide with
			// 2.5% gaps, in rows at 30% and 50% of the height. Cell height also uses the screen
			// width, so the cells are square.
			if(PlayerPrefs.GetString("UnlockedLevel2") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "2", levelButton))
				{	
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_2");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.325f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
								
			if(PlayerPrefs.GetString("UnlockedLevel3") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "3", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_3");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.575f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "4", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_4");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.575f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel5") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "5", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_5");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "6", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_6");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel7") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "7", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_7");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.325f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "8", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_8");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel9") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.575f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "9", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_9");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.575f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "10", levelButton))
				{
					audio.PlayOneShot(clickFX);
					PlayerPrefs.SetString("CurrentLevel", "Level_10");
					showStart = true;			
				}
			}
    		else
				GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), "n", levelLocked);
			
    		// BACK clears both play and showStart, which returns to the main menu and hides START
    		// until a level is picked again.
    		if(GUI.Button(new Rect(-Screen.width * 0.05f, Screen.height * 0.7f, Screen.width * 0.4f, Screen.height * 0.1f), "BACK", playButton))
			{
				play = false;
				showStart = false;
				audio.PlayOneShot(backFX);
			}
		}

		// showStart is set only from the level grid and cleared by BACK, so START appears only
		// there, after a pick.
		if(showStart)
			if(GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.7f, Screen.width * 0.4f, Screen.height * 0.1f), "START", playButton))
			{			
				audio.PlayOneShot(clickFX);
		
			    // The object is found by name, so an AdCallerObject carrying AdCallerScript must
			    // exist in the scene. The scene loaded is always the next one in build order;
			    // which level it plays is carried by the CurrentLevel preference, not by the
			    // index.
			    GameObject.Find("AdCallerObject").GetComponent<AdCallerScript>().destroyBanner();
			
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		
		if(rateUs)
		{
			// This full-screen panel covers the title background. Because rateUs blocks the main
			// menu branch, only the panel's buttons are live while it shows.
			GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), messageBG);
			
			GUI.Label(new Rect(Screen.width * 0.245f, Screen.height * 0.025f, Screen.width * 0.5f, Screen.height * 0.5f), "RATE US", heading);
			
			if(GUI.Button(new Rect(Screen.width * 0.2875f, Screen.height * 0.325f, Screen.width * 0.4f, Screen.height * 0.1f), "RATE NOW", messageButton))
            {  
            	audio.PlayOneShot(clickFX);
            	rateUs = false;
            	Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.2875f, Screen.height * 0.475f, Screen.width * 0.4f, Screen.height * 0.1f), "CLOSE", messageButton))
            {  
            	audio.PlayOneShot(clickFX);
            	rateUs = false;
			}
			
			// This button also stores NeverShowRate as 1. Like the other two, it clears rateUs, so
			// the main menu returns on the next GUI pass.
			if(GUI.Button(new Rect(Screen.width * 0.2875f, Screen.height * 0.625f, Screen.width * 0.4f, Screen.height * 0.1f), "DO NOT SHOW AGAIN", messageButton))
            {  
            	audio.PlayOneShot(clickFX);
            	rateUs = false;
            	PlayerPrefs.SetInt("NeverShowRate", 1);
			}
        }
	}
}
