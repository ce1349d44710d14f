// Helpers the scene builders share: objects, points, blank placeholder art and silent clips.
using UnityEngine;

public static class Scene
{
	public static GameObject Obj(string name, Transform parent, Vector3 position)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	public static GameObject Obj(string name) { return Obj(name, null, Vector3.zero); }

	public static Transform Point(string name, Vector3 position) { return Obj(name, null, position).transform; }

	public static GameObject Child(string name, GameObject parent, Vector3 local)
	{
		GameObject g = Obj(name, parent.transform, Vector3.zero);
		g.transform.localPosition = local;
		return g;
	}

	public static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	// A heli level's pause, with its dialogs and bars.
	public static Pause PauseOn(GameObject plane)
	{
		Pause pause = plane.AddComponent<Pause>();
		pause.PauseMenu = Off(Obj("PauseMenu"));
		pause.GameOverDialog = Off(Obj("GameOverDialog"));
		pause.MissionCompdialog = Off(Obj("MissionCompdialog"));
		pause.bgBars = Obj("bgBars");
		pause.click = Sound("click");
		return pause;
	}

	// What a destroyed heli or truck leaves: a blast that pushes, with a fading flash.
	public static GameObject Explosion()
	{
		GameObject boom = Engine.Prefab(Obj("Explosion"));
		Explosion ex = boom.AddComponent<Explosion>();
		ex.Force = 10;
		ex.Radius = 10;
		ex.Sounds = new[] { Sound("explosion") };
		boom.AddComponent<Rigidbody>();
		boom.AddComponent<RagdollForce>();
		GameObject flash = Child("Flash", boom, Vector3.zero);
		flash.AddComponent<Light>().intensity = 8;
		flash.AddComponent<FlashLight>();
		return boom;
	}

	// The player's heli on its pad, for both heli games: rotor, magnet (open, it hangs 20 below), the
	// container's seat under it, and damage with smoke and the explosion it leaves.
	public static GameObject Heli(string name, Vector3 position, Pause pause, float hp, GameObject effect)
	{
		GameObject heli = Obj(name, null, position);
		heli.tag = "Player";
		heli.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		heli.AddComponent<Rigidbody>();
		heli.AddComponent<AudioSource>();
		Animation anim = heli.AddComponent<Animation>();
		anim.clip = new AnimationClip { name = "Rotor", length = 1 };
		anim.AddClip(anim.clip, "Rotor");
		heli.AddComponent<FlightOnHit>();
		HeliController hc = heli.AddComponent<HeliController>();
		hc.UpperY = 100;
		hc.LowerY = 0.5f;
		hc.myBody = Child("Body", heli, Vector3.zero).transform;
		hc.heliAudio = hc.myBody.gameObject.AddComponent<AudioSource>();
		hc.heliAudio.clip = Sound("rotor");
		hc.halos = Child("Halos", heli, Vector3.zero);
		hc.lightMat = new Material();
		hc.magnetHandle = Child("MagnetHandle", heli, Vector3.zero).transform;
		hc.magnet = Child("Magnet", heli, Vector3.zero).transform;
		hc.magnet.tag = "Magnet";
		BoxCollider magnet = hc.magnet.gameObject.AddComponent<BoxCollider>();
		magnet.size = new Vector3(2, 2, 2);
		magnet.isTrigger = true;
		Child("DummyTruckPos", heli, new Vector3(0, -21.5f, 0));
		DamageManager dm = heli.AddComponent<DamageManager>();
		dm.HP = hp;
		dm.Effect = effect;
		dm.plane = pause;
		dm.smoke = Child("Smoke", heli, Vector3.up);
		dm.smoke.AddComponent<ParticleEmitter>().emit = false;
		return heli;
	}

	public static Texture2D Art(string name) { return new Texture2D(1, 1) { name = name }; }

	public static AudioClip Sound(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
}
