/*
 * Connects to Google Play Games and keeps the device's unlock progress in step with its
 * achievements and leaderboard. Start activates the platform, begins sign-in if needed and arms a
 * PostScore flag. OnGUI, called for every GUI event, then reports each level achievement once and
 * posts the HeadShots score once per Start. It also draws achievement and leaderboard buttons
 * while mainScreen is true. PlayerPrefs keys act as one-shot markers, so repeated OnGUI calls do
 * not repeat reports.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderboardAchievement : MonoBehaviour
{

	//google play service
	public string level1ClearedAID;
	public string level2ClearedAID;
	public string level3ClearedAID;
	public string level4ClearedAID;
	public string level5ClearedAID;
	public string level6ClearedAID;
	public string level7ClearedAID;
	public string level8ClearedAID;
	public string level9ClearedAID;
	public string level10ClearedAID;
	
	public string HeadShotsLID; // board ID on play services.
	public GUIStyle leaderBoardButton;
	public GUIStyle achievementButton;
	[HideInInspector]
	public bool mainScreen;
	
	// Use this for initialization
	void Start ()
	{
		// Activate makes Play Games the Social.Active implementation, so it has to come before the
		// Social calls below.
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.DebugLogEnabled = true;
		mainScreen = true;
		if(!Social.localUser.authenticated)//coz its coll multiple times,after backbutton
		{
			// The sign-in result is ignored; OnGUI checks authenticated on every call, so reports
			// wait until sign-in has finished.
			Social.localUser.Authenticate((bool success) => {});
		}
		// Arms one score post, which OnGUI consumes once the user is authenticated.
		PlayerPrefs.SetInt("PostScore",1);
	}

	void OnGUI () 
	{
		// A lower depth draws in front of OnGUI output from scripts with a higher depth.
		GUI.depth = -2;
		if(Social.localUser.authenticated)
		{
			// GetString returns an empty string for a missing key, so an empty LevelN means not
			// yet reported; writing "done" straight after stops repeats, whatever the report's
			// result.
			if(PlayerPrefs.GetString("UnlockedLevel2") == "TRUE" && PlayerPrefs.GetString("Level1") == string.Empty)
			{
				Social.ReportProgress(level1ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level1","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel3") == "TRUE" && PlayerPrefs.GetString("Level2") == string.Empty)
			{
				Social.ReportProgress(level2ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level2","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE" && PlayerPrefs.GetString("Level3") == string.Empty)
			{
				Social.ReportProgress(level3ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level3","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel5") == "TRUE" && PlayerPrefs.GetString("Level4") == string.Empty)
			{
				Social.ReportProgress(level4ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level4","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE" && PlayerPrefs.GetString("Level5") == string.Empty)
			{
				Social.ReportProgress(level5ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level5","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel7") == "TRUE" && PlayerPrefs.GetString("Level6") == string.Empty)
			{
				Social.ReportProgress(level6ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level6","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE" && PlayerPrefs.GetString("Level7") == string.Empty)
			{
				Social.ReportProgress(level7ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level7","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel9") == "TRUE" && PlayerPrefs.GetString("Level8") == string.Empty)
			{
				Social.ReportProgress(level8ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level8","done");
			}
			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE" && PlayerPrefs.GetString("Level9") == string.Empty)
			{
				Social.ReportProgress(level9ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level9","done");
			}
			if(PlayerPrefs.GetString("GameCompleted") == "TRUE" && PlayerPrefs.GetString("Level10") == string.Empty)
			{
				Social.ReportProgress(level10ClearedAID , 100 , (bool success) => {});
				PlayerPrefs.SetString("Level10","done");
			}
		}

		if(mainScreen)
		{
			// Square buttons 5% of screen width on each side, 2.5% from the left, at 80%
			// (achievements) and 70% (leaderboard) of screen height; on 1920×1080 that is 96×96 at
			// (48, 864) and (48, 756).
			if (GUI.Button (new Rect (	Screen.width * 0.025f, 
			                          	Screen.height * 0.8f, 
			                          	Screen.width * 0.05f,
			                          	Screen.width * 0.05f
			                          ), 
			                string.Empty,
			                achievementButton
			               )
			   )
			{
				if(!Social.localUser.authenticated)
				{
					Social.localUser.Authenticate ((bool success) => {});
				}
				Social.ShowAchievementsUI();
			}
		}
		
		// The flag is cleared before posting, so the HeadShots value is sent at most once per
		// Start.
		if(PlayerPrefs.GetInt("PostScore") == 1 && Social.localUser.authenticated)
		{
			PlayerPrefs.SetInt("PostScore",0);
			Social.ReportScore (PlayerPrefs.GetInt("HeadShots") , HeadShotsLID, (bool success) => {});
		}	
		
		if(mainScreen)
		{
			if (GUI.Button (new Rect (	Screen.width * 0.025f, 
			                          	Screen.height * 0.7f, 
			                          	Screen.width * 0.05f,
			                          	Screen.width * 0.05f
			                          ), 
			                string.Empty,
			                leaderBoardButton
			               )
			   )
			{
				if(!Social.localUser.authenticated)
				{
					Social.localUser.Authenticate ((bool success) => {});
				}
				Social.ShowLeaderboardUI();
			}
		}
	}
}
