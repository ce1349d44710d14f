/*
 * Runs one hunting level's pause, fail and clear states and draws the overlay screen for each.
 * Other scripts raise the static flags levelClear and gameOver, and Update reacts to them once per
 * scene: it writes progress to PlayerPrefs, unlocks the next level and plays the end sound. OnGUI
 * draws the paused, failed or completed screen from the same flags. Every button that leaves a
 * frozen screen first sets timeScale back to 1 and restores the timing values saved in Start, and
 * only then loads a scene.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour
{ 
	//CONTROLS Game Pause And StaticVariable Used For Level Change
	public static int targetNumber;
	//Use Guistyle Elements To Beautify UI
	public GUIStyle button, textStyle;
	/// <summary>
	/// These flags are static and shared with other scripts. Start resets them because static
	/// values carry over when a new scene loads.
	/// </summary>
	public static bool levelClear, gameOver, pause;
	public GUITexture  pauseButtonT;
	public Texture2D blackBG;
	public int animalsToKill;
	
	//AUDIO PropertieS
	public AudioClip runActiveFX, levelClearFX, gameOverFX;
	/// <summary>
	/// Saved in Start so the resume, restart, menu and next buttons can set Time.maximumDeltaTime
	/// back after time has been frozen.
	/// </summary>
	float initialMaxDeltaTime;
	/// <summary>
	/// One-shot guards that let each end-of-level action in Update run only once, even though the
	/// flags stay true on every later frame.
	/// </summary>
	bool endMusic, runActivated, unlocked, levelClearAD, gameOverAD;
	
	void	Start () 
	{
		initialMaxDeltaTime = Time.maximumDeltaTime;
		
		//Google Analytics Event
		if(GoogleAnalyticsV3.instance){
			GoogleAnalyticsV3.instance.LogScreen(Application.loadedLevelName);
		}
		
		unlocked = false;
		targetNumber = animalsToKill;
		levelClear = false;
		gameOver=false;
		pause = false;
		endMusic = false;
		runActivated = false;
		gameOverAD = false;
		levelClearAD = false;
		// Font sizes scale with screen width using integer math. At 1280 px wide, the button font
		// is 1280*35/1000 = 44 and the title font is 1280*100/1000 = 128.
		button.fontSize = (Screen.width*35)/1000;
		textStyle.fontSize = (Screen.width*100)/1000;
		
		// Sound is muted only when the stored preference is exactly "FALSE". A missing key or any
		// other value turns it on.
		if(PlayerPrefs.GetString ("Sound") == "FALSE")
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
	}
	/// <summary>
	/// Can be called from outside this script. Only the first call swaps the looping clip to
	/// runActiveFX; later calls do nothing.
	/// </summary>
	public void ActivateRun ()
	{
		if(!runActivated)
		{	
			//when run motion animation starts
			runActivated = true;
			audio.Stop ();
			audio.clip = runActiveFX;
			audio.Play();
		}
	}
	void Update()
	{
		//keeps track of completed levels
		if(levelClear)
		{
			if(!levelClearAD)
			{
				levelClearAD = true;
				PlayerPrefs.SetInt("LevelClear", 1);
			}
		}
		
		//keeps track of failed level attempts
		if(gameOver)
		{
			if(!gameOverAD)
			{
				gameOverAD = true;
				PlayerPrefs.SetInt("GameOver", 1);
			}
		}
			
		//on level clear the next level gets unlocked
		if(levelClear)
		{
			if(!unlocked)
			{
				unlocked = true;
				UnlockLevel();
			}
		}
		
		// When the level ends, the running clip is stopped and a single clip is played once: the
		// clear sound if the level was cleared, otherwise the game-over sound.
		if(gameOver || levelClear)
		{
			if(!endMusic)
			{
				audio.Stop ();
				endMusic = true;
				if(levelClear)
					audio.PlayOneShot (levelClearFX);
				else
					audio.PlayOneShot (gameOverFX);
			}
		}
		
		
		// Pausing is offered only during active play while Gun.allowShoot is true. In every other
		// state the pause button is hidden.
		if(!levelClear && !gameOver && !pause && Gun.allowShoot)
		{
			if(!pauseButtonT.gameObject.activeInHierarchy)
			{
				pauseButtonT.gameObject.SetActive(true);
			}
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					// Only touches that start on the pause button's screen rectangle count, so a
					// touch dragged onto it does not pause the game.
					if(pauseButtonT.HitTest(touch.position))
					{
						pause = true;
						PlayerPrefs.SetInt("Pause", 1);
						AudioListener.volume = 0;
						// A timeScale of 0 freezes scaled time and physics, but OnGUI keeps
						// running, so the pause menu stays usable.
						Time.timeScale= 0;
					}
				}
			}
			
			//Keyboard Keys For Pause
			if(Input.GetKeyUp (KeyCode.P))
			{
				pause = true;
				AudioListener.volume = 0;
				Time.timeScale = 0;
			}
			
		}
		else
		{
			if(pauseButtonT.gameObject.activeInHierarchy)
			{
				pauseButtonT.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Unlocks the level after the current one. For example, on "Level_3" the loop matches at i=3
	/// and sets "UnlockedLevel4" to "TRUE", but only if that key is still empty.
	/// </summary>
	void UnlockLevel()
	{
		for(int i=1; i<10; i++)
		{
			if(Application.loadedLevelName == "Level_"+i.ToString())
			{
				if(PlayerPrefs.GetString("UnlockedLevel"+(i+1).ToString()) == string.Empty)
				{
					PlayerPrefs.SetString("UnlockedLevel"+(i+1).ToString(), "TRUE");
				}
			}
		}
	
		// The last level has no next level to unlock, so clearing it sets the completion flag
		// instead.
		if (Application.loadedLevelName == "Level_10" ) 
		{
			if (PlayerPrefs.GetString("GameCompleted") == string.Empty) 
			{
				PlayerPrefs.SetString("GameCompleted", "TRUE");
			}
		}
	}
	//CONTROLS AND UPDATES GUIStyle ELEMENTS FOR FONT AND BUTTONS RESPONSIVE UI
	void OnGUI()
	{
		
		if(pause)
		{
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), blackBG);
			GUI.Label(new Rect(Screen.width*0.19f,Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.3f), "GAME PAUSED",textStyle);
			if(GUI.Button(new Rect((Screen.width*0.18f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "RESUME", button))
			{
				Time.timeScale = 1;
				// With timeScale at 1, this gives a fixed step of 0.02 seconds. The same three
				// timing lines appear in every exit button.
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				if(PlayerPrefs.GetString("Sound") != "FALSE")
				{
					AudioListener.volume = 1;
				}
				pause = false;
			}
			if(GUI.Button(new Rect((Screen.width*0.4f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "RESTART", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				if(PlayerPrefs.GetString("Sound") != "FALSE")
				{
					AudioListener.volume = 1;
				}
				pause = false;
				// Restart loads the scene at the previous build index rather than this level's own
				// index.
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			if(GUI.Button(new Rect((Screen.width*0.62f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "MENU", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				if(PlayerPrefs.GetString("Sound") != "FALSE")
				{
					AudioListener.volume = 1;
				}
				pause = false;
				Application.LoadLevel("MainMenu");
			}
		}
		
		
		
		if(gameOver)
		{
			// The game stays frozen for as long as the failed screen is shown, because timeScale
			// is set to 0 again on every GUI pass.
			Time.timeScale=0;
			
			if(audio.isPlaying)
				audio.Stop();
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackBG);
			GUI.Label (new Rect(Screen.width*0.205f,Screen.height*0.15f,Screen.width*0.6f,Screen.height*0.3f),"FAILED",textStyle);
			if(GUI.Button(new Rect((Screen.width*0.28f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "RESTART", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				gameOver=false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			if(GUI.Button(new Rect((Screen.width*0.53f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "MENU", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				gameOver=false;
				Application.LoadLevel("MainMenu");
			}
		}
		
		
		if(levelClear)
		{
			Time.timeScale=0;
			if(audio.isPlaying)
				audio.Stop();
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackBG);
			GUI.Label (new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.3f),"HUNT COMPLETED",textStyle);
			// The last level has no NEXT button. On other levels, releasing the U key acts the
			// same as pressing the button.
			if(Application.loadedLevelName != "Level_10")
			{
				if(GUI.Button(new Rect((Screen.width*0.18f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "NEXT", button) || Input.GetKeyUp(KeyCode.U))
				{
					// The objective text saved here belongs to the level after the current one.
					// For example, clearing "Level_4" stores the Level_5 objective.
					if(Application.loadedLevelName == "Level_1")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE RARE BROWN DEER");
					}
					else if(Application.loadedLevelName == "Level_2")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE BLACK BUCK");
					}
					else if(Application.loadedLevelName == "Level_3")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN A DEER WITH A TORSO SHOT");
					}
					else if(Application.loadedLevelName == "Level_4")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN 10 DEER WITHIN 90 SECONDS");
					}
					else if(Application.loadedLevelName == "Level_5")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN ANY TWO NORDIC DEER");
					}
					else if(Application.loadedLevelName == "Level_6")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN THE TWO BLACK BUCKS");
					}
					else if(Application.loadedLevelName == "Level_7")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS");
					}
					else if(Application.loadedLevelName == "Level_8")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS");
					}
					else if(Application.loadedLevelName == "Level_9")
					{
						PlayerPrefs.SetString("MissionObjective", "HUNT DOWN 5 DEER WITH SKULL SHOTS WITHIN 150 SECONDS");
					}
					
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02f * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
					levelClear=false;
					// Next loads the following build index, while restart and menu load the
					// previous index or the main menu scene.
					Application.LoadLevel(Application.loadedLevel + 1);
					
				}
			}
			
			if(GUI.Button(new Rect((Screen.width*0.4f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "RESTART", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				levelClear=false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			if(GUI.Button(new Rect((Screen.width*0.62f),(Screen.height*0.8f),(Screen.width*0.2f),(Screen.height*0.08f)), "MENU", button))
			{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
				levelClear=false;
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
