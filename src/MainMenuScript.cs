/*
 * Runs the main menu as three screens chosen by two flags: the main screen when neither play nor
 * gunSelect is set, the level grid when play is set, and gun selection when gunSelect is set.
 * Start scales the GUI fonts, grants gun unlocks that follow from level unlocks in PlayerPrefs,
 * shows only the first gun model and restores the saved sound setting. OnGUI draws whichever
 * screen is current and switches between them. Choosing a level stores its objective text and a
 * scene offset. Choosing an unlocked gun saves its index and loads the scene at that offset from
 * the current one.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	
	/// <summary>
	/// Gun preview objects. After Start and after any level pick, only guns[0] is active, and
	/// changeGun keeps exactly one active. An index here is also the number used in the
	/// "UnlockedGun" keys and the value saved under "Gun", so Start needs at least one element.
	/// </summary>
	public GameObject[] guns;
	public Texture2D screenBG;
	
	
	
	public GUIStyle playButton;
	public GUIStyle levelButton;
	public GUIStyle levelLocked;
	public GUIStyle soundStyle;
	public GUIStyle textStyle;
	
	public GUIStyle bigLock;
	
	public GUIStyle arrowButton;
	public GUIStyle arrowButton2;
	
	
	public AudioClip clickFX;
	public AudioClip backFX;
	/// <summary>
	/// play and gunSelect are never both set by the transitions below, so they select one of the
	/// three screens.
	/// </summary>
	bool play;
	bool sound;
	
	
	bool gunSelect;
	
	int gunIndex;
	/// <summary>
	/// Offset added to the current scene index when a gun is chosen. Level n sets it to 2n-1.
	/// </summary>
	int loadLevel;
	// Use this for initialization
	void Start () {
		
		if(GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("MainMenu");
			
		
			
			
			
		}
		
		
		
		
		
		play = false;
		gunSelect = false;
		
		gunIndex = 0;
		loadLevel = 1;
		
		// Font sizes are scaled to screen width with integer math. At 800 pixels wide, the play
		// button gets 800*60/1000 = 48 and bigLock gets 160.
		playButton.fontSize = Screen.width * 60/1000;
		soundStyle.fontSize = Screen.width * 45/1000;
		levelButton.fontSize = Screen.width * 75/1000;
		levelLocked.fontSize = Screen.width * 75/1000;
		textStyle.fontSize = Screen.width * 75/1000;
		
		
		bigLock.fontSize = Screen.width * 200/1000;
		
		// Gun 1 is granted once level 4 has been unlocked, and gun 2 once level 8 has been
		// unlocked. Each is written only while its key is still empty.
		if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE" && PlayerPrefs.GetString("UnlockedGun1") == string.Empty)
		{
			PlayerPrefs.SetString("UnlockedGun1","TRUE");	
		}
		if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE"&& PlayerPrefs.GetString("UnlockedGun2") == string.Empty)
		{
			PlayerPrefs.SetString("UnlockedGun2","TRUE");
		}
		
		// Gun 0 is unlocked on every fresh install, so at least one gun can always be selected.
		if(PlayerPrefs.GetString("UnlockedGun0") == string.Empty)
		{
			PlayerPrefs.SetString("UnlockedGun0","TRUE");
		}
		
		
		
			
		
		
		
		// Hides every preview and then shows the first, so gunIndex 0 matches the visible model.
		for(int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive(false);
		}
		
		
		guns[0].SetActive(true);
		
		// Any stored value other than "FALSE", including no value, means sound is on.
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			sound = false;
			AudioListener.volume = 0;
		}
		
		else
		{
			sound = true;
			AudioListener.volume = 1;
		}
	
	}
	
	
	void Update () {
	
	}
	
	/// <summary>
	/// Moves the selection by change (+1 or -1) with wraparound. It hides the old model before
	/// moving and shows the new one after. With 3 guns, index 2 plus 1 wraps to 0, and index 0
	/// minus 1 wraps to 2.
	/// </summary>
	void changeGun(int change)
	{
		guns[gunIndex].SetActive(false);
		gunIndex += change;
		if(gunIndex >= guns.Length)
		{
			gunIndex = 0;
		}
		
		if(gunIndex < 0)
		{
			gunIndex = guns.Length-1;
		}
		
		guns[gunIndex].SetActive(true);
	}
	
	/// <summary>
	/// Immediate-mode GUI. Each GUI.Button both draws its control and returns true on the event
	/// that clicks it, so every state change happens inside these branches.
	/// </summary>
	void OnGUI()
	{
		

		//screen BG
		if(!gunSelect)
		GUI.DrawTexture(new Rect(0, 0,  Screen.width, Screen.height), screenBG);
		
		
		
		//menu
		if(!play && !gunSelect)
		{
		//play button
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape quits only from the main screen.
			Application.Quit();	
		}
		
		// Opens the level grid. The click sound is played through this object's audio component.
		if(GUI.Button(new Rect(Screen.width*.1f,Screen.height*.65f,Screen.width*.4f, Screen.height*.1f),"PLAY", playButton))
		{
			
			
			play = true;
			audio.PlayOneShot(clickFX);	
		}
		
		//more apps button
		
		if(GUI.Button(new Rect(Screen.width*.5f,Screen.height*.65f,Screen.width*.4f, Screen.height*.1f),"MORE APPS", playButton))
		{
			audio.PlayOneShot(clickFX);	
			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
		}
		
		
		//sound button
		
		if(sound)
		{
		// Sound toggle. Its glyph string depends on the current state, and the new state is saved
		// under "Sound" so that Start restores it.
		if(GUI.Button(new Rect(Screen.width*.025f,Screen.height*.9f,Screen.width*.05f,Screen.width*.055f),"2", soundStyle))
		{
			audio.PlayOneShot(clickFX);	
			AudioListener.volume = 0;
			sound = false;
			PlayerPrefs.SetString("Sound","FALSE");
		}
		}
		else
		{
			if(GUI.Button(new Rect(Screen.width*.025f,Screen.height*.9f,Screen.width*.05f,Screen.width*.055f),"0", soundStyle))
			{
				sound = true;
				PlayerPrefs.SetString("Sound","TRUE");
			audio.PlayOneShot(clickFX);	
			AudioListener.volume = 1;
			}
			
		}
		}
		
		else if(play)
		{
			//Level menu
				//level 1
			if(GUI.Button(new Rect(Screen.width*.2f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"1", levelButton))
			{
				
				// Level 1 is always available. Like every level button, it stores the objective
				// text in PlayerPrefs, moves to gun selection and resets the preview to the first
				// gun.
				PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE NORDIC DEER");
				gunIndex = 0;
				audio.PlayOneShot(clickFX);	
				gunSelect = true;
				play = false;
				
					for(int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive(false);
		}
		
		
		guns[0].SetActive(true);
				// Level 1 loads the scene one after the current one.
				loadLevel = 1;
			}
			
			
				//level 2
				
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel2") == "TRUE")
			{
				// Shown only when the UnlockedLevel2 key is exactly "TRUE". Otherwise a locked
				// label takes the same rectangle.
				if(GUI.Button(new Rect(Screen.width*.325f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"2", levelButton))
				{
				
				PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE RARE BROWN DEER");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					// Level 2 jumps three scenes ahead. Each level adds 2 to the offset, which
					// steps over one scene per level.
					loadLevel = 3;
				}
			}
			else // if not unlocked
			{
				
				
				// The locked label is not a button, so clicking a locked slot does nothing.
				GUI.Label(new Rect(Screen.width*.325f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
				//level 3
			
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel3") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.45f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"3", levelButton))
				{
					
				PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE BLACK BUCK");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 5;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.45f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			//level 4
			  
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.575f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"4", levelButton))
				{
					
				PlayerPrefs.SetString("MissionObjective","HUNT DOWN A DEER WITH A TORSO SHOT");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 7;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.575f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			//level 5
			  
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel5") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.7f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"5", levelButton))
				{
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN 10 DEER WITHIN 90 SECONDS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 9;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.7f,Screen.height*.3f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			
			
			//level 6
				
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.2f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"6", levelButton))
				{
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN ANY TWO NORDIC DEER");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 11;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.2f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			
			//level 7
			
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel7") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.325f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"7", levelButton))
				{
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE TWO BLACK BUCKS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 13;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.325f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			
			//level 8
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.45f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"8", levelButton))
				{
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 15;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.45f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			//level 9
			  
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel9") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*.575f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"9", levelButton))
				{
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 17;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.575f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			
			//level 10
			
					//if unlocked
					
			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE")
			{
				// Level 10 is the last slot, bottom row right. Its offset is 19, which is 2*10-1.
				if(GUI.Button(new Rect(Screen.width*.7f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"10", levelButton))
				{
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN 5 DEER WITH SKULL SHOTS WITHIN 150 SECONDS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					
						for(int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			
			
			guns[0].SetActive(true);
					loadLevel = 19;
				}
			}
			else // if not unlocked
			{
				
				
				GUI.Label(new Rect(Screen.width*.7f,Screen.height*.5f,Screen.width*.1f,Screen.width*.1f),"n", levelLocked);
			}
			
			
			
			
			
			//back button
			
			if(GUI.Button(new Rect(-Screen.width*.05f,Screen.height*.7f,Screen.width*.4f, Screen.height*.1f),"BACK", playButton))
			{
				// Returns to the main screen. loadLevel keeps its last value, but a level must be
				// picked again to reach gun selection.
				play = false;
				audio.PlayOneShot(backFX);	
			}
		}
		
		
		
		else if(gunSelect)
		{
			
			// Gun selection draws no background texture.
			GUI.Label(new Rect(Screen.width*.44f,Screen.height*.05f,Screen.width*.1f,Screen.width*.1f),"SELECT GUN", textStyle);
		
			// The else-if means only one arrow can act on a given event. The right arrow steps
			// forward and the left arrow steps back.
			if(GUI.Button(new Rect(Screen.width*.9f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f),"", arrowButton))
			{
				changeGun(1);
				audio.PlayOneShot(clickFX);	
			}
			
			else if(GUI.Button(new Rect(Screen.width*.0f,Screen.height*.4f,Screen.width*.1f,Screen.width*.1f),"", arrowButton2))
			{
				changeGun(-1);
				audio.PlayOneShot(clickFX);	
			}
			
			
			
			
			//back
			if(GUI.Button(new Rect(-Screen.width*.05f,Screen.height*.7f,Screen.width*.4f, Screen.height*.1f),"BACK", playButton))
			{
				// Goes back to the level grid. The chosen loadLevel and the current preview are
				// kept.
				audio.PlayOneShot(backFX);
				gunSelect = false;
				play = true;
				
						
			}
			
			// The lock check uses the index currently shown. For example, gunIndex 2 reads
			// "UnlockedGun2", and only "TRUE" shows the SELECT button.
			if(PlayerPrefs.GetString("UnlockedGun" + gunIndex.ToString()) == "TRUE")
			{
			//select
			if(GUI.Button(new Rect(Screen.width*.65f,Screen.height*.7f,Screen.width*.4f, Screen.height*.1f),"SELECT", playButton))
			{
				audio.PlayOneShot(clickFX);
				
				// Saved under "Gun", so the loaded scene can read the chosen index.
				PlayerPrefs.SetInt("Gun", gunIndex); //save what gun will be used to playerprefs
				
				// Looks up the scene object by its exact name and takes its AdCallerScript before
				// leaving the menu. The lookup has to find that object for this line to succeed.
				GameObject.Find("AdCallerObject").GetComponent<AdCallerScript>().destroyBanner();
				// The target scene is relative to the menu's own index. If the menu is scene 0 and
				// level 3 was picked, this loads scene 5.
				Application.LoadLevel(Application.loadedLevel + loadLevel);
				
			}
			}
			
			else
			{
				
				// A locked gun shows a large lock label instead of SELECT. The arrows and BACK
				// stay usable.
				GUI.Label(new Rect(Screen.width*.3f,Screen.height*.2f,Screen.width*.1f,Screen.width*.1f),"n", bigLock);
				
				
			}
			
		}
			
		
		
		
		
	}
}
