// The helicopter-truck-excavator game's build list and scenes.
using UnityEngine;
using UnityEngine.UI;

public static class Hte
{
	public static void Register()
	{
		Engine.AddScene("TapScreen", TapScreen);
		Engine.AddScene("HTE_MainMenu", MainMenu);
		Engine.AddScene("HTE_LoadingScreen", Loading);
		Engine.AddScene("HTE_Level", Level);
	}

	static void TapScreen()
	{
		GameObject tap = Scene.Obj("TapToContinue");
		tap.AddComponent<AudioSource>();
		TapToContinue t = tap.AddComponent<TapToContinue>();
		t.tapBG = Scene.Art("TapBG");
		t.click = Scene.Sound("click");
		Scene.Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}

	static void MainMenu()
	{
		GameObject menu = Scene.Obj("HTE_MainMenu");
		menu.AddComponent<AudioSource>();
		HTE_MainMenu m = menu.AddComponent<HTE_MainMenu>();
		m.screenBG = Scene.Art("MenuBG");
		m.messageBG = Scene.Art("MessageBG");
		m.clickFX = Scene.Sound("click");
		m.backFX = Scene.Sound("back");
		Scene.Obj("AdCallerObject").AddComponent<AdCallerScript>();
	}

	static void Loading()
	{
		HTE_LoadingScreen l = Scene.Obj("HTE_LoadingScreen").AddComponent<HTE_LoadingScreen>();
		l.missionText = Scene.Obj("MissionText");
		l.missionText.AddComponent<Text>();
		l.timeLimit = Scene.Obj("TimeLimit").AddComponent<Text>();
		l.missionObjectives = Scene.Obj("MissionObjectives").AddComponent<Text>();
	}

	// Every level and phase: LevelScript picks the phase by LoadedLevel and LevelControl places and
	// shows its objects; the other phases' objects stay inactive.
	static void Level()
	{
		// The ground: HeliController's down ray looks for layer 12.
		Box("Ground", null, new Vector3(0, -1, 0), new Vector3(500, 2, 500), false, "Terrain").layer = 12;
		GameObject cam = Scene.Obj("Main Camera", null, new Vector3(0, 10, -20));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();

		// The level's manager: pause and its dialogs, set-up, timer, help and tilt.
		GameObject plane = Scene.Obj("Plane");
		Pause pause = Scene.PauseOn(plane);
		LevelScript ls = plane.AddComponent<LevelScript>();
		LevelControl lc = plane.AddComponent<LevelControl>();
		HeliTruckExcavTimer timer = plane.AddComponent<HeliTruckExcavTimer>();
		timer.objectiveText = Scene.Obj("ObjectiveText");
		timer.objectiveText.AddComponent<Text>();
		HTE_Help help = plane.AddComponent<HTE_Help>();
		help.plane = plane;
		plane.AddComponent<AccelerometerCalibrator>();

		// One map for every level, along +z: the heli's pad; the container 10 ahead; the drop zone,
		// the truck's start and the container's shell 40 ahead; the excavator's point 70 ahead, the
		// road snow just past it and the trailer beside its bucket. Reverse levels start at the far
		// end and go back.
		Transform pad = Scene.Point("HeliPosition", new Vector3(0, 1, 0));
		Transform near = Scene.Point("ContainerNear", new Vector3(0, 1.5f, 10));
		Transform far = Scene.Point("ContainerFar", new Vector3(0, 1.5f, 40));
		Transform drop = Scene.Point("DropZone", new Vector3(0, 2, 40));
		Transform back = Scene.Point("TruckBack", new Vector3(0, 2, 72));
		back.rotation = Quaternion.Euler(0, 180, 0);
		Transform dig = Scene.Point("ExcavPosition", new Vector3(0, 1, 70));
		Transform snow = Scene.Point("RoadSnowPosition", new Vector3(0, 0, 70));
		Transform load = Scene.Point("TrailerPosition", new Vector3(2.5f, 1, 75));
		Transform shell = Scene.Point("ShellPosition", new Vector3(0, 1, 40));
		ls.heliPosition = pad;
		ls.dummyTruckPosition = new[] { near, far, near, far, near, far };
		ls.truckPoint = new[] { drop, drop, drop };
		ls.truckPosition = new[] { back, back, back };
		ls.excavPoint = new[] { dig, dig, dig };
		ls.roadSnowPosition = new[] { snow, snow, snow };
		ls.dummyTruckTrailer = new[] { load, load, load };
		ls.dummyTrailerPosition = new[] { shell, shell, shell };
		ls.blackT = Scene.Art("Black");

		// Phase 1: the heli (its magnet hangs 20 below it when open) and the container it carries
		// to the drop zone; in reverse levels the heli then lands on its pad.
		GameObject boom = Scene.Explosion();
		// 1000 HP: a hard landing (300) shows on the bar, the fourth destroys the heli.
		GameObject heli = Scene.Heli("Heli", Vector3.zero, pause, 1000, boom);
		GameObject zone = Icon(Box("TruckPoint", null, Vector3.zero, new Vector3(14, 14, 14), true, "Target"), false);
		GameObject landing = Icon(Box("HeliLandingPoint", null, Vector3.zero, new Vector3(6, 4, 6), true, null), false);
		landing.AddComponent<HeliAndExcavPoint>();
		GameObject container = Icon(Box("Container", null, Vector3.zero, new Vector3(4, 3, 8), false, null), true);
		container.AddComponent<Rigidbody>();
		container.AddComponent<AudioSource>();
		DummyTruckScript dt = container.AddComponent<DummyTruckScript>();
		dt.raycastPoint = Obj("RaycastPoint", container, Vector3.zero).transform;
		dt.truckPoint = zone;
		dt.heliLandingPoint = landing;
		dt.attachFX = Scene.Sound("attach");

		// Phase 2: the truck and its trailer (with the excavator on it) under truckParent; forward
		// it drives to the excavator's point, in reverse back into the container's shell.
		GameObject truckParent = Scene.Obj("TruckParent");
		CanControlScript tc = Vehicle("Truck", truckParent, new Vector3(0, -1, 0));
		GameObject truck = tc.gameObject;
		truck.AddComponent<BoxCollider>().size = new Vector3(3, 2, 8);
		truck.AddComponent<Rigidbody>();
		TruckDamageManager td = truck.AddComponent<TruckDamageManager>();
		td.Effect = boom;
		td.plane = pause;
		td.smoke = Smoke(truck);
		GameObject trailer = Box("Trailer", truckParent, new Vector3(0, -1, -9), new Vector3(3, 2, 8), false, null);
		TrailerScript ts = trailer.AddComponent<TrailerScript>();
		ts.reference_RL = tc.rearLeft;
		ts.reference_RR = tc.rearRight;
		WheelCollider[] w = new WheelCollider[4];
		Transform[] m = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			Vector3 p = new Vector3(i < 2 ? -1 : 1, -0.5f, -1 - i % 2 * 2);
			w[i] = Obj("Wheel" + i, trailer, p).AddComponent<WheelCollider>();
			m[i] = Obj("WheelMesh" + i, trailer, p).transform;
		}
		ts.RL1 = w[0]; ts.RL2 = w[1]; ts.RR1 = w[2]; ts.RR2 = w[3];
		ts.RL1_Transform = m[0]; ts.RL2_Transform = m[1]; ts.RR1_Transform = m[2]; ts.RR2_Transform = m[3];
		GameObject dummyExcav = Obj("DummyExcav", trailer, Vector3.up);
		GameObject truckSnow = Obj("TruckSnow", trailer, Vector3.up);
		GameObject excavPoint = Icon(Box("ExcavPoint", null, Vector3.zero, new Vector3(8, 4, 12), true, null), false);
		excavPoint.AddComponent<HeliAndExcavPoint>();
		// The container's shell, where the forward truck starts; in reverse levels its snow shows
		// and is where the truck parks.
		GameObject shellObj = Icon(Scene.Obj("DummyTrailer"), false);
		GameObject shellSnow = Box("DummyTrailerSnow", shellObj, Vector3.zero, new Vector3(6, 4, 10), true, null);
		shellSnow.AddComponent<HeliAndExcavPoint>();

		// Road snow: three pieces in a row on the road past the excavator's point, a bucket apart.
		GameObject roadSnow = Scene.Obj("RoadSnow");
		for (int i = 0; i < 3; i++) Box("SnowPiece" + i, roadSnow, new Vector3(0, 1, 7 + 4 * i), new Vector3(2, 2, 2), false, "RoadSnow");

		// Phase 3: the excavator; its bucket touches the first piece of snow and the trailer.
		CanControlScript xc = Vehicle("Excavator", null, Vector3.zero);
		GameObject excav = xc.gameObject;
		ExcavatorOperationScript eo = excav.AddComponent<ExcavatorOperationScript>();
		eo.scoopUpT = Scene.Art("ScoopUp");
		eo.scoopDownT = Scene.Art("ScoopDown");
		GameObject bucket = Box("Bucket", excav, new Vector3(0, 0, 5), new Vector3(2, 2, 2), true, null);
		eo.bucket = bucket.transform;
		BucketPickerScript bp = bucket.AddComponent<BucketPickerScript>();
		bp.desiredTag = "RoadSnow";
		bp.imaginarySnow = Obj("ImaginarySnow", bucket, Vector3.zero);
		bp.scoopScript = eo;
		GameObject excavCam = Obj("ExcavCam", excav, new Vector3(0, 6, -10));
		excavCam.AddComponent<ExcavCam>().excavCamPoints = new[]
		{
			Obj("CamPoint0", excav, new Vector3(0, 6, -10)).transform,
			Obj("CamPoint1", excav, new Vector3(-10, 6, 2)).transform,
			Obj("CamPoint2", excav, new Vector3(10, 6, 2)).transform
		};
		GameObject trailerToLoad = Box("DummyTruckTrailer", null, Vector3.zero, new Vector3(3, 2, 4), true, "DummyTrailer");
		Obj("Snow", trailerToLoad, Vector3.zero).AddComponent<MeshRenderer>().enabled = false;

		// The follow cameras wake when their phase's player is active.
		GameObject heliCam = Scene.Obj("HeliCam");
		heliCam.AddComponent<SmoothFollowBB>();
		GameObject truckCam = Scene.Obj("TruckCam");
		truckCam.AddComponent<SmoothFollowBB>();
		GameObject miniMap = Scene.Obj("MiniMap"), miniMapHeli = Scene.Obj("MiniMapHeli");

		help.players = new[] { heli, truck, excav };
		help.panels = new[] { Scene.Off(Scene.Obj("HeliHelp")), Scene.Off(Scene.Obj("TruckHelp")), Scene.Off(Scene.Obj("ExcavHelp")) };
		lc.heli = heli; lc.heliCam = heliCam; lc.dummyTruck = container; lc.truckPoint = zone; lc.heliLandingPoint = landing;
		lc.truckParent = truckParent; lc.truckCam = truckCam; lc.dummyExcav = dummyExcav; lc.truckSnow = truckSnow;
		lc.truck = truck.transform; lc.trailer = trailer.transform; lc.excavPoint = excavPoint; lc.roadSnow = roadSnow;
		lc.dummyTrailer = shellObj; lc.dummyTrailerSnow = shellSnow; lc.excav = excav; lc.excavCam = excavCam;
		lc.dummyTruckTrailer = trailerToLoad; lc.miniMap = miniMap; lc.miniMapHeli = miniMapHeli;
		foreach (GameObject g in new[] { heli, heliCam, container, zone, landing, truckParent, truckCam, truckSnow, excavPoint,
			shellObj, shellSnow, roadSnow, excav, trailerToLoad, miniMap, miniMapHeli }) g.SetActive(false);
	}

	static GameObject Obj(string name, GameObject parent, Vector3 local)
	{
		return parent ? Scene.Child(name, parent, local) : Scene.Obj(name, null, local);
	}

	static GameObject Box(string name, GameObject parent, Vector3 local, Vector3 size, bool trigger, string tag)
	{
		GameObject g = Obj(name, parent, local);
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		if (tag != null) g.tag = tag;
		return g;
	}

	// A minimap icon, shown or not.
	static GameObject Icon(GameObject g, bool shown)
	{
		g.AddComponent<bl_MiniMapItem>().enabled = shown;
		return g;
	}

	static GameObject Smoke(GameObject parent)
	{
		GameObject s = Obj("Smoke", parent, Vector3.up);
		s.AddComponent<ParticleEmitter>().emit = false;
		return s;
	}

	// A driven player (tag Player): CanControlScript with its engine sound and rear wheels.
	static CanControlScript Vehicle(string name, GameObject parent, Vector3 local)
	{
		GameObject v = Obj(name, parent, local);
		v.tag = "Player";
		v.AddComponent<AudioSource>();
		CanControlScript c = v.AddComponent<CanControlScript>();
		c.playerAudio = Obj("PlayerAudio", v, Vector3.zero);
		c.playerAudio.AddComponent<AudioSource>();
		GameObject wheels = Obj("Wheels", v, Vector3.zero);
		c.rearLeft = Obj("RL", wheels, new Vector3(-1, -0.5f, -3)).AddComponent<WheelCollider>();
		c.rearRight = Obj("RR", wheels, new Vector3(1, -0.5f, -3)).AddComponent<WheelCollider>();
		return c;
	}
}
