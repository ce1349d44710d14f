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

	public static Texture2D Art(string name) { return new Texture2D(1, 1) { name = name }; }

	public static AudioClip Sound(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
}
