// The deer hunt's build list and scenes: MainMenu, then for each level n its loading scene (index 2n-1)
// and Level_n (index 2n), as MainMenuScript's loadLevel values and GamePlayScript's level names imply.
using UnityEngine;
using UnityEngine.UI;

public static class Hunt
{
	// Each level's animals, as its objective counts them (N nordic deer, B brown deer, K black buck;
	// upper case marks a target), and how many targets to kill.
	static readonly string[] herds = { "Nbk", "Bnk", "Knb", "NBK", "NBK", "NNbN", "KKn", "NNb", "NNk", "NBK" };
	static readonly int[] kills = { 1, 1, 1, 1, 10, 2, 2, 2, 2, 5 };
	static readonly string[] clips = { "DeerIdle", "DeerGraze", "DeerWalk", "DeerLook", "DeerSprint", "DeerHit", "DeerDie", "DeerRunDie", "DeerTurnLeft", "DeerTurnRight" };
	static readonly float[] lengths = { 3, 4, 1.2f, 2, 0.6f, 1, 2, 1.5f, 1, 1 };

	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
		for (int n = 1; n <= 10; n++)
		{
			int level = n;
			Engine.AddScene("Loading_" + n, Loading);
			Engine.AddScene("Level_" + n, () => Level(level));
		}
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
		for (int i = 1; i <= 10; i++) typeof(LeaderboardAchievement).GetField("level" + i + "ClearedAID").SetValue(l, "Level" + i + "Cleared");
		l.HeadShotsLID = "HeadShots";
		Scene.Obj("AdCallerObject").AddComponent<AdCallerScript>();
		Scene.Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}

	// The objective, or the recommended gun first; "LOADING..." once it goes on.
	static void Loading()
	{
		LoadingScreenScript l = Scene.Obj("LoadingScreen").AddComponent<LoadingScreenScript>();
		l.loadingText = Scene.Obj("LoadingText");
		l.loadingText.AddComponent<Text>().text = "LOADING...";
		l.loadingText.SetActive(false);
		l.guns = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			l.guns[i] = Scene.Obj("Gun" + i);
			l.guns[i].SetActive(false);
		}
	}

	static void Level(int n)
	{
		bool head = n != 4 && n != 8, body = n < 9;
		// the gun looks along +z, at head height unless only torso shots count
		GameObject fps = Scene.Obj("FPSCamera", null, new Vector3(0, head ? 1.8f : 1f, 0));
		fps.AddComponent<Camera>();
		fps.AddComponent<AudioSource>();
		// on a phone the gun aims by tilt, read through the calibrator
		fps.AddComponent<AccelerometerCalibrator>();
		Gun gun = fps.AddComponent<Gun>();
		gun.guns = new GameObject[3];
		for (int i = 0; i < 3; i++) gun.guns[i] = Scene.Obj("Gun" + i, fps.transform, fps.transform.position);
		gun.bodyDamage = new[] { 50, 75, 100 };
		gun.fireFX = Scene.Sound("fire");
		Scene.Obj("GunView", fps.transform, fps.transform.position).AddComponent<Camera>();

		// the bullet cam of the last kill
		gun.bullet = Engine.Prefab(Scene.Obj("Bullet"));
		gun.bullet.AddComponent<Rigidbody>();
		gun.bullet.AddComponent<AudioSource>();
		SniperBulletACam b = gun.bullet.AddComponent<SniperBulletACam>();
		b.myCam = Scene.Obj("BulletCam", gun.bullet.transform, new Vector3(0, 0.3f, -1));
		b.myCam.AddComponent<Camera>();
		b.bloodEffect = Engine.Prefab(Scene.Obj("Blood"));
		b.hitFX = Scene.Sound("hit");

		GameObject control = Scene.Obj("GamePlayControl");
		control.AddComponent<AudioSource>();
		GamePlayScript play = control.AddComponent<GamePlayScript>();
		play.pauseButtonT = Scene.Obj("PauseButton", control.transform, Vector3.zero).AddComponent<GUITexture>();
		play.pauseButtonT.texture = Scene.Art("pause");
		// top-left corner (pixelInset counts from the bottom left)
		play.pauseButtonT.pixelInset = new Rect(10, 646, 64, 64);
		play.blackBG = Scene.Art("black");
		play.runActiveFX = Scene.Sound("run"); play.levelClearFX = Scene.Sound("clear"); play.gameOverFX = Scene.Sound("over");
		play.animalsToKill = kills[n - 1];

		// "Head Shot" / "Body Shot" texts
		GameObject canvas = Scene.Obj("Canvas");
		Transform[] textPoints = new Transform[3];
		for (int i = 0; i < 3; i++) textPoints[i] = Scene.Obj("ShotTextPoint", canvas.transform, new Vector3(400 + 200 * i, 500, 0)).transform;
		GameObject shotText = Engine.Prefab(Scene.Obj("ShotText"));
		shotText.AddComponent<Text>();

		// a fan of animals 12 degrees apart (0, right, left, right...), each walking and fleeing along its own line
		string herd = herds[n - 1];
		for (int i = 0; i < herd.Length; i++)
		{
			Quaternion dir = Quaternion.Euler(0, 12 * ((i + 1) / 2) * (i % 2 == 1 ? 1 : -1), 0);
			float d = 20 + 4 * i;
			AnimalBehavior a = Animal(herd[i], dir * new Vector3(0, 0, d), head, body, textPoints, canvas, shotText);
			a.transform.rotation = dir;
			a.walkPoints = new[] { Scene.Point("WalkPoint", dir * new Vector3(0, 0, d + 12)), Scene.Point("WalkPoint", dir * new Vector3(0, 0, d - 2)) };
			a.runningPoints = new[] { Scene.Point("RunPoint", dir * new Vector3(0, 0, d + 30)), Scene.Point("RunPoint", dir * new Vector3(0, 0, d + 60)) };
			a.runningPoints[1].gameObject.AddComponent<FinalPoint>();
		}

		// the timed hunts: deer run in from either side every 4 s, across the view, and leave (no FinalPoint);
		// a run path is a parent and its children, the parent being the first point
		if (n % 5 == 0)
		{
			LevelControlScript lc = control.AddComponent<LevelControlScript>();
			lc.levelTime = n == 5 ? 90 : 150;
			lc.headShots = head; lc.bodyShots = body;
			lc.deer = new[] { Engine.Prefab(Animal('N', Vector3.zero, head, body, textPoints, canvas, shotText).gameObject), Engine.Prefab(Animal('B', Vector3.zero, head, body, textPoints, canvas, shotText).gameObject) };
			lc.deerSpawnPoint = new[] { Scene.Point("SpawnRight", new Vector3(30, 0, 40)), Scene.Point("SpawnLeft", new Vector3(-30, 0, 40)) };
			lc.walkPoints = new[] { Scene.Point("WalkPoint", new Vector3(-10, 0, 45)), Scene.Point("WalkPoint", new Vector3(10, 0, 45)) };
			lc.runPointsRight = new[] { Scene.Point("RunRight", new Vector3(-20, 0, 40)) };
			Scene.Obj("RunPoint", lc.runPointsRight[0], new Vector3(-70, 0, 40));
			lc.runPointsLeft = new[] { Scene.Point("RunLeft", new Vector3(20, 0, 40)) };
			Scene.Obj("RunPoint", lc.runPointsLeft[0], new Vector3(70, 0, 40));
			lc.shotTextPoints = textPoints;
			lc.canvas = canvas;
		}

		// a wild animal that roams the hills
		GameObject enemy = Scene.Obj("Enemy", null, new Vector3(-40, 0, 80));
		Animation run = enemy.AddComponent<Animation>();
		run.clip = new AnimationClip { name = "Run", length = 0.8f };
		run.AddClip(run.clip, "Run");
		enemy.AddComponent<Enemy>().Myself = enemy.transform;
	}

	// An animal with its poses, agent, sounds, and head and body zones; upper case marks a target.
	static AnimalBehavior Animal(char kind, Vector3 at, bool head, bool body, Transform[] textPoints, GameObject canvas, GameObject shotText)
	{
		GameObject g = Scene.Obj(char.ToUpper(kind) == 'N' ? "NordicDeer" : char.ToUpper(kind) == 'B' ? "BrownDeer" : "BlackBuck", null, at);
		Animation anim = g.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i++) anim.AddClip(new AnimationClip { name = clips[i], length = lengths[i] }, clips[i]);
		anim.clip = new AnimationClip { name = clips[0], length = lengths[0] };
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<AudioSource>();
		AnimalBehavior a = g.AddComponent<AnimalBehavior>();
		a.idlePose = new[] { clips[0], clips[1] };
		a.walkPose = new[] { clips[2] };
		a.lookPose = new[] { clips[3] };
		a.runPose = new[] { clips[4] };
		a.shotPose = new[] { clips[5] };
		a.deathPose = new[] { clips[6], clips[7] };
		a.turnLeftPose = new[] { clips[8] };
		a.turnRightPose = new[] { clips[9] };
		GameObject h = Scene.Obj("Head", g.transform, at + new Vector3(0, 1.8f, 0));
		h.tag = "Head";
		a.myHead = h.AddComponent<SphereCollider>();
		a.myHead.radius = 0.35f;
		GameObject b = Scene.Obj("Body", g.transform, at + Vector3.up);
		b.tag = "Body";
		a.myBody = b.AddComponent<CapsuleCollider>();
		a.myBody.radius = 0.6f; a.myBody.height = 1.2f;
		a.cryFX = Scene.Sound("cry"); a.dieFX = Scene.Sound("die"); a.fallFX = Scene.Sound("fall");
		a.runningSpeed = 6;
		a.thisIsTarget = char.IsUpper(kind);
		a.headShot = head; a.bodyShot = body;
		a.shotTextPoints = textPoints;
		a.canvas = canvas;
		a.shotText = shotText;
		return a;
	}
}
