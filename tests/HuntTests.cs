// The deer hunt through the example's scenes: one test per job, then the rules they rest on
// (the deciding shot, kills that count, escapes, the level unlock).
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests
{
	// Aims from the gun's start: from body height up to the first animal's head, from head height down
	// to its body, and up into the sky.
	const string Up = "axis 0 1\nwait 0.08\naxis 0 0\n";
	const string Down = "axis 0 -1\nwait 0.06\naxis 0 0\n";
	const string Sky = "axis 0 1\nwait 0.5\naxis 0 0\n";
	const string Fire5 = "key Space\nkey Space\nkey Space\nkey Space\nkey Space\n";
	// Level 10: skull shots along the fan (0, 12 right, 12 left), back to the middle, then two spawned
	// deer as they cross the sights.
	const string Level10 = "key Space\naxis 1 0\nwait 0.4\naxis 0 0\nkey Space\naxis -1 0\nwait 0.8\naxis 0 0\nkey Space\n"
		+ "axis 1 0\nwait 0.4\naxis 0 0\nwait 3.06\n" + Fire5 + "wait 3.9\n" + Fire5;

	// Starts with level n unlocked, goes from the menu into it (taking the recommended gun if asked), then types input.
	static string Level(int n, string input, params string[] prefs)
	{
		Play.Start("hunt", prefs.Append("UnlockedLevel" + n + "=TRUE").ToArray());
		return Play.Do("click PLAY\nclick " + n + "\nclick SELECT\nclick CHOOSE\nwait 3.1\n" + input);
	}

	static AnimalBehavior Animal(string name) { return GameObject.Find(name).GetComponent<AnimalBehavior>(); }

	[Fact]
	public void MenuLevelsSoundMoreAppsQuit()
	{
		Play.Start("hunt", "UnlockedLevel4=TRUE", "UnlockedLevel8=TRUE");
		string s = Play.Do("click PLAY\nscreen");
		Assert.Contains("button \"1\"", s);
		Assert.Contains("button \"8\"", s);
		Assert.Equal(7, s.Split("label \"n\"").Length - 1);
		s = Play.Do("click BACK\nclick 2\nscreen\nprefs");
		Assert.Contains("button \"0\"", s);
		Assert.Contains("Sound = FALSE", s);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("UnlockedGun1 = TRUE", s);
		Assert.Contains("UnlockedGun2 = TRUE", s);
		s = Play.Do("click 0\nclick MORE APPS\nkey Escape\nscreen");
		Assert.Equal("TRUE", PlayerPrefs.GetString("Sound"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("log: OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en", s);
		Assert.True(Host.Quitted);
	}

	[Fact]
	public void GunSelectWrapsLocksAndLoads()
	{
		Play.Start("hunt", "UnlockedLevel4=TRUE");
		string s = Play.Do("click PLAY\nclick 4\nscreen\ntap 1200 350\nwhere Gun1");
		Assert.Contains("label \"SELECT GUN\"", s);
		Assert.Contains("Gun1 at (0.0, 0.0, 0.0) active", s);
		s = Play.Do("tap 1200 350\nscreen");
		Assert.Contains("label \"n\" (384,144", s);
		Assert.DoesNotContain("\"SELECT\"", s);
		s = Play.Do("tap 1200 350\nwhere Gun0\ntap 60 350\nwhere Gun2\ntap 60 350\nclick SELECT\nscreen");
		Assert.Contains("Gun0 at (0.0, 0.0, 0.0) active", s);
		Assert.Contains("Gun2 at (0.0, 0.0, 0.0) active", s);
		Assert.Contains("log: Ads: banner destroyed", s);
		Assert.Contains("scene Loading_4", s);
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
	}

	[Theory]
	[InlineData("CHOOSE", 2)]
	[InlineData("CONTINUE WITH CURRENT GUN", 0)]
	public void LoadingRecommendsGunThenShowsObjective(string button, int gun)
	{
		Play.Start("hunt", "UnlockedLevel9=TRUE");
		string s = Play.Do("click PLAY\nclick 9\nclick SELECT\nscreen\nwhere Gun2");
		Assert.Contains("label \"The Recommended Gun For this Hunt is\"", s);
		Assert.Contains("Gun2 at (0.0, 0.0, 0.0) active", s);
		s = Play.Do("click " + button + "\nscreen\nwait 3.1\nscreen");
		Assert.Equal(gun, PlayerPrefs.GetInt("Gun"));
		Assert.Contains("label \"HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS\"", s);
		Assert.Contains("text \"LOADING...\"", s);
		Assert.Contains("scene Level_9", s);
	}

	[Fact]
	public void LastKillFliesAsBulletCamThenHuntCompleted()
	{
		string s = Level(1, "key Space\nwhere Bullet(Clone)");
		Assert.Contains("Bullet(Clone) at", s);
		Assert.False(GameObject.Find("FPSCamera").camera.enabled);
		Assert.True(Time.timeScale < 0.1f);
		s = Play.Do("wait 10\nscreen");
		Assert.Contains("label \"HUNT COMPLETED\"", s);
		Assert.Contains("log: Analytics: screen Level_1", s);
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
	}

	[Fact]
	public void ShotStartlesEveryCalmAnimal()
	{
		Level(1, Sky + "key Space");
		AnimalBehavior[] herd = { Animal("NordicDeer"), Animal("BrownDeer"), Animal("BlackBuck") };
		float[] from = herd.Select(a => a.transform.position.magnitude).ToArray();
		Assert.All(herd, a => Assert.Equal(2, a.state));
		Play.Do("wait 1.5");
		Assert.All(herd, a => Assert.Equal(3, a.state));
		Assert.All(herd.Select((a, i) => a.transform.position.magnitude - from[i]), d => Assert.True(d > 2));
		// The FIRE button's shot in the frame a deer spawns.
		Level(5, Sky + "wait 3.42\nclick FIRE");
		Assert.Equal(2, Animal("NordicDeer").state);
	}

	[Fact]
	public void BodyShotWoundsThenKills()
	{
		string s = Level(1, Down + "key Space\nscreen");
		AnimalBehavior deer = Animal("NordicDeer");
		Assert.Contains("text \"Body Shot\"", s);
		Assert.Equal(50, deer.health);
		Assert.Equal(4, deer.state);
		s = Play.Do("wait 1.5\nscreen");
		Assert.DoesNotContain("Body Shot", s);
		Assert.Equal(3, deer.state);
		Assert.True(deer.transform.position.z > 21);
		Play.Do("key Space");
		Assert.Equal(0, deer.health);
		Assert.Equal(0, PlayerPrefs.GetInt("HeadShots"));
	}

	[Fact]
	public void TimedHuntSpawnsDeerAndFailsAtZero()
	{
		string s = Level(5, "screen\nwait 4.1\nscreen");
		Assert.Contains("label \"89\"", s);
		Assert.Contains("label \"85\"", s);
		Assert.Equal(2, Physics.OverlapSphere(new Vector3(0, 0, 40), 35).Count(c => c.tag == "Head" && c.transform.root.name.EndsWith("(Clone)")));
		LevelControlScript level = GameObject.Find("GamePlayControl").GetComponent<LevelControlScript>();
		Play.Do("key P");
		float left = level.levelTime;
		s = Play.Do("wait 5\nscreen");
		Assert.DoesNotContain("label \"8", s);
		Assert.Equal(left, level.levelTime);
		s = Play.Do("click RESUME\nwait 84\nscreen\nwait 2\nscreen");
		Assert.Contains("label \"1\"", s);
		Assert.Contains("label \"FAILED\"", s);
	}

	[Theory]
	[InlineData("tap 40 40", "RESUME", "Level_1")]
	[InlineData("key P", "RESTART", "Loading_1")]
	[InlineData("tap 40 40", "MENU", "MainMenu")]
	public void PauseKeepsSoundOffWhenItWasOff(string pause, string button, string scene)
	{
		string s = Level(1, pause + "\nscreen", "Sound=FALSE");
		Assert.Contains("label \"GAME PAUSED\"", s);
		Assert.Equal(0, Time.timeScale);
		Engine.Click(button);
		Engine.Step();
		Assert.Equal(0, AudioListener.volume);
		s = Play.Do("wait 0.02\nscreen");
		Assert.Contains("scene " + scene, s);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NextStoresObjectiveAndLoadsNextLoading()
	{
		string s = Level(1, "key Space\nwait 10\nclick NEXT\nscreen");
		Assert.Contains("scene Loading_2", s);
		Assert.Contains("label \"HUNT DOWN THE RARE BROWN DEER\"", s);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MenuReportsAchievementsOnceAndScoreEachVisit()
	{
		Play.Start("hunt", "UnlockedLevel2=TRUE", "GameCompleted=TRUE", "HeadShots=#3");
		string s = Play.Do("screen\ntap 60 600\ntap 60 530\nscreen");
		Assert.Contains("log: PlayGames: signed in as local player", s);
		Assert.Contains("log: PlayGames: achievement Level1Cleared 100", s);
		Assert.Contains("log: PlayGames: achievement Level10Cleared 100", s);
		Assert.Contains("log: PlayGames: score 3 on HeadShots", s);
		Assert.Contains("log: PlayGames: achievements UI", s);
		Assert.Contains("log: PlayGames: leaderboard UI: HeadShots 3", s);
		s = Play.Do("click PLAY\nclick 1\nclick SELECT\nwait 3.1\nkey P\nclick MENU\nscreen");
		Assert.Contains("scene MainMenu", s);
		Assert.Contains("log: PlayGames: score 3 on HeadShots", s);
		Assert.DoesNotContain("achievement Level", s);
		Assert.DoesNotContain("signed in", s);
	}

	[Fact]
	public void EnemyWandersToRandomPoints()
	{
		Level(1, "");
		Enemy e = GameObject.Find("Enemy").GetComponent<Enemy>();
		Vector3 target = e.targetPosition, from = e.transform.position;
		Play.Do("wait 1");
		Assert.InRange(target.x, -200, 199);
		Assert.InRange(target.z, -200, 199);
		Assert.Equal(Vector3.Distance(from, target) - 3, Vector3.Distance(e.transform.position, target), 0.01f);
		Assert.True(e.animation.IsPlaying("Run"));
	}

	// Gun: the last target's kill decides by its zone; level 4 counts torso shots only.
	[Theory]
	[InlineData("key Space\nkey Space", "HUNT COMPLETED")]
	[InlineData(Up + "key Space", "FAILED")]
	public void DecidingShotClearsOrFailsByZone(string input, string shown)
	{
		string s = Level(4, input + "\nwait 10\nscreen");
		Assert.Contains("label \"" + shown + "\"", s);
	}

	// Gun: an earlier kill counts at once, without the bullet cam, if its zone is allowed (level 8: torso only).
	[Theory]
	[InlineData(6, "", 1)]
	[InlineData(8, Up, 2)]
	public void EarlierKillCountsAtOnceInAllowedZone(int level, string aim, int left)
	{
		Level(level, aim + "key Space");
		Assert.Equal(0, Animal("NordicDeer").health);
		Assert.Equal(left, GamePlayScript.targetNumber);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Assert.True(Gun.allowShoot);
	}

	// AnimalBehavior: a runner that reaches a FinalPoint fails the hunt; past run points without one it just leaves.
	[Theory]
	[InlineData(1, Sky + "key Space", "NordicDeer", true)]
	[InlineData(5, "", "NordicDeer(Clone)", false)]
	public void EscapeFailsOnlyAtFinalPoint(int level, string input, string runner, bool failed)
	{
		Level(level, input);
		GameObject animal = GameObject.Find(runner);
		Play.Do("wait 18");
		Assert.False(animal);
		Assert.Equal(failed, GamePlayScript.gameOver);
	}

	// GamePlayScript: a clear unlocks the next level; Level_10 marks the game completed and has no NEXT.
	[Theory]
	[InlineData(1, "key Space", "UnlockedLevel2", true)]
	[InlineData(10, Level10, "GameCompleted", false)]
	public void ClearUnlocksNextLevel(int level, string input, string key, bool next)
	{
		string s = Level(level, input + "\nwait 10\nscreen");
		Assert.Contains("label \"HUNT COMPLETED\"", s);
		Assert.Equal("TRUE", PlayerPrefs.GetString(key));
		Assert.False(PlayerPrefs.HasKey("UnlockedLevel11"));
		Assert.Equal(next, s.Contains("button \"NEXT\""));
	}

	// AnimalBehavior: a walk point behind on the left is turned to leftward, the short way round.
	[Fact]
	public void AnimalTurnsTheShortWayToItsWalkPoint()
	{
		Level(1, "");
		AnimalBehavior a = Animal("NordicDeer");
		a.transform.rotation = Quaternion.Euler(0, 120, 0);
		a.state = 6;
		Play.Do("wait 1");
		Assert.Equal(100, Vector3.Angle(a.walkPoints[0].position - a.transform.position, a.transform.forward), 1);
	}

	// Enemy: at its target it keeps its heading until it picks the next one.
	[Fact]
	public void EnemyKeepsItsHeadingAtItsTarget()
	{
		Level(1, "");
		Enemy e = GameObject.Find("Enemy").GetComponent<Enemy>();
		e.targetPosition = e.transform.position + new Vector3(-3, 0, 0);
		e.timethink = 1000;
		Play.Do("wait 2");
		Assert.Equal(-1, e.transform.forward.x, 0.05f);
	}

	// LeaderboardAchievement: a later launch, which starts signed out, signs in again and reports what is new.
	[Fact]
	public void LaterLaunchSignsInAgain()
	{
		Play.Start("hunt", "OnceOnly=#1", "Level1=done", "UnlockedLevel3=TRUE");
		string s = Play.Do("screen");
		Assert.Contains("log: PlayGames: signed in as local player", s);
		Assert.Contains("log: PlayGames: achievement Level2Cleared 100", s);
	}
}
