// The helicopter fire-fighting game's build list and scenes.
using UnityEngine;
using UnityEngine.UI;

public static class Fire
{
	public static void Register()
	{
		Engine.AddScene("HTE_MainMenu", Menu);
		Engine.AddScene("HeliLoading", Loading);
		Engine.AddScene("HeliLevel", Level);
	}

	static void Menu()
	{
		GameObject menu = Scene.Obj("MainMenu");
		menu.AddComponent<AudioSource>();
		HeliMainMenuScript m = menu.AddComponent<HeliMainMenuScript>();
		m.screenBG = Scene.Art("MenuBG");
		m.messageBG = Scene.Art("MessageBG");
		m.clickFX = Scene.Sound("click");
		m.backFX = Scene.Sound("back");
		Scene.Obj("AdCallerObject").AddComponent<AdCallerScript>();
		Scene.Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}

	static void Loading()
	{
		Scene.Obj("Loading").AddComponent<HeliLoadingScript>();
	}

	// Level n's fire; its landing area lies 12 short of it, the hospital at the heli's pad.
	static Vector3 FirePlace(int n) { return new Vector3(20 * (n % 3 - 1), 2, 36 + 4 * n); }
	static Vector3 LandingPlace(int n) { return FirePlace(n) + new Vector3(0, -2, -12); }

	static void Level()
	{
		// Ground: the heli's down ray looks for layer 12.
		GameObject ground = Scene.Obj("Ground", null, new Vector3(0, -0.5f, 0));
		ground.layer = 12;
		ground.tag = "Terrain";
		ground.AddComponent<BoxCollider>().size = new Vector3(500, 1, 500);

		// The plane: pause and its dialogs, the level timer, the level places, help.
		GameObject plane = Scene.Obj("Plane");
		Pause pause = Scene.PauseOn(plane);
		// The time comes from LevelsScript; the timer is off until Help starts play.
		LevelTimer levelTimer = plane.AddComponent<LevelTimer>();
		levelTimer.timer = 0;
		levelTimer.enabled = false;
		LevelsScript ls = plane.AddComponent<LevelsScript>();
		ls.fireTransforms = new Transform[10];
		ls.landingPointTransforms = new Transform[10];
		ls.levelTimes = new float[10];
		for (int i = 0; i < 10; i++)
		{
			ls.fireTransforms[i] = Scene.Point("FirePlace" + (i + 1), FirePlace(i + 1));
			ls.landingPointTransforms[i] = Scene.Point("LandingPlace" + (i + 1), LandingPlace(i + 1));
			ls.levelTimes[i] = 90 + 10 * i;
		}
		Help help = plane.AddComponent<Help>();
		help.canvas = Scene.Obj("HelpCanvas");
		help.plane = plane;

		// The heli on its pad, as in the hte level, with a water emitter aimed down and ahead.
		GameObject heli = Scene.Heli("Gunship", new Vector3(0, 1, 0), pause, 400, Scene.Explosion());
		help.players[0] = help.players[2] = heli;
		GameObject water = Scene.Child("Water", heli, new Vector3(0, -1, 2));
		water.transform.localRotation = Quaternion.Euler(45, 0, 0);
		water.tag = "Water";
		water.AddComponent<ParticleEmitter>();
		GameObject spray = Scene.Child("Spray", water, Vector3.zero);
		spray.AddComponent<ParticleEmitter>();
		spray.AddComponent<Water2>();

		// The rescue the heli plays at the first landing point.
		Animation rescue = Scene.Obj("HeliForAnimation").AddComponent<Animation>();
		rescue.clip = new AnimationClip { name = "Rescue", length = 5 };
		rescue.AddClip(rescue.clip, "Rescue");

		GameObject cam = Scene.Obj("Main Camera", null, new Vector3(0, 2, -15));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<SmoothFollowBB>();
		cam.AddComponent<LODcam>().lodDistances[12] = 500;

		// The landing area by the fire (LevelsScript moves it) and the hospital.
		GameObject text = Scene.Obj("ObjectiveText");
		text.AddComponent<Text>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject lp = Scene.Obj("LandingPoint" + i, null, i == 1 ? LandingPlace(1) : Vector3.zero);
			LandingPoint l = lp.AddComponent<LandingPoint>();
			l.plane = pause;
			l.objectiveText = text;
			CapsuleCollider c = lp.AddComponent<CapsuleCollider>();
			c.isTrigger = true;
			c.radius = 5;
			lp.AddComponent<MeshRenderer>();
			if (i == 1) ls.landingPoint = lp.transform;
		}

		GameObject fire = Scene.Obj("Fire", null, FirePlace(1));
		ls.fire = fire.transform;
		FireScript f = fire.AddComponent<FireScript>();
		f.outerCore = Scene.Child("OuterCore", fire, Vector3.zero);
		f.outerCore.AddComponent<ParticleEmitter>();
		f.innerCore = Scene.Child("InnerCore", fire, Vector3.zero);
		f.innerCore.AddComponent<ParticleEmitter>();
		f.smoke = Scene.Child("FireSmoke", fire, new Vector3(0, 3, 0));
		fire.AddComponent<AudioSource>();
		fire.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);

		ArrowDirection arrow = Scene.Obj("Arrow").AddComponent<ArrowDirection>();
		arrow.target = fire.transform;
		arrow.player = heli;

		// Scenery: a turning car with a glow (S detaches it, R reloads), the hospital model, music, a ball.
		GameObject car = Scene.Obj("Car", null, new Vector3(-20, 0, 0));
		car.AddComponent<RotateCar>();
		GameObject glow = Scene.Child("Glow", car, new Vector3(0, 1, 3));
		glow.AddComponent<MeshRenderer>();
		glow.AddComponent<RotateGlow>();
		glow.AddComponent<Test>();
		GameObject hospital = Scene.Obj("Hospital", null, new Vector3(0, 0, -10));
		hospital.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 3) };
		hospital.AddComponent<RotatePivot180>();
		GameObject music = Scene.Obj("Music");
		music.AddComponent<AudioSource>().clip = Scene.Sound("music");
		music.AddComponent<soundController>();
		GameObject ball = Scene.Obj("Ball", null, new Vector3(20, 5, 0));
		ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		ball.AddComponent<velocityMinimizer>();
	}
}
