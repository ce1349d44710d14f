// The deer hunt's build list and scenes.
using UnityEngine;

public static class Hunt
{
	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
	}

	static void MainMenu()
	{
		GameObject menu = Scene.Obj("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuScript m = menu.AddComponent<MainMenuScript>();
		m.guns = new GameObject[3];
		for (int i = 0; i < 3; i++) m.guns[i] = Scene.Obj("Gun" + i);
		m.screenBG = Scene.Art("MenuBG");
		m.clickFX = Scene.Sound("click"); m.backFX = Scene.Sound("back");
		LeaderboardAchievement l = menu.AddComponent<LeaderboardAchievement>();
		l.HeadShotsLID = "HeadShots";
		Scene.Obj("AdCallerObject").AddComponent<AdCallerScript>();
		Scene.Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}
}
