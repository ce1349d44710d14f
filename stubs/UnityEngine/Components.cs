// Engine stand-in for Unity: the components the scripts use (audio, camera, light, renderers,
// particles, animation, navigation, GUI) doing the least real work that lets the scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { name = ""; }
	}

	public class AudioClip : Object
	{
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }

		static void Heard(string what, AudioClip clip)
		{
			Engine.Log("sound " + what + " " + (clip ? clip.name : "(none)") + (AudioListener.volume == 0 || AudioListener.pause ? " (muted)" : ""));
		}
		public void Play()
		{
			if (!enabled) return;
			isPlaying = true;
			Heard("play", clip);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (enabled) Heard("one-shot", clip);
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Heard("at-point", clip); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];
		public static Camera main
		{
			get { return Engine.Active<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override Component Clone()
		{
			Renderer r = (Renderer)base.Clone();
			r.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
			return r;
		}
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public void RecalculateNormals() { }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	// Emitting sends OnParticleCollision(its GameObject) each frame to what a ray along its forward hits.
	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public float minEmission = 50, maxEmission = 50, minSize = 1, maxSize = 1;
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1, time;
		public bool enabled;
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	// One AnimationState per clip; a playing state advances by deltaTime x speed and stops at its end.
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		bool wasActive;

		internal override Component Clone()
		{
			Animation a = (Animation)base.Clone();
			a.states = states.ToDictionary(s => s.Key, s => new AnimationState { name = s.Value.name, length = s.Value.length, speed = s.Value.speed });
			a.wasActive = false;
			return a;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}
		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return CrossFade(name, 0, PlayMode.StopSameLayer); }
		public void CrossFade(string name) { CrossFade(name, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string name, float fadeLength) { CrossFade(name, fadeLength, PlayMode.StopSameLayer); }
		public bool CrossFade(string name, float fadeLength, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states.Values)
				if (o != s && o.enabled) { o.enabled = false; o.time = 0; }
			s.enabled = true;
			return true;
		}
		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; }
		}

		internal void Advance(float dt)
		{
			if (!wasActive && playAutomatically) Play();
			wasActive = true;
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
			}
		}
		internal void Deactivated() { wasActive = false; }
	}

	// Moves its transform straight toward the destination while enabled and not stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		bool hasPath, stopped;

		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			stopped = false;
			return true;
		}
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Advance(float dt)
		{
			if (!hasPath || stopped) return;
			Vector3 flat = new Vector3(target.x - transform.position.x, 0, target.z - transform.position.z);
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
	}

	// Every call in OnGUI is recorded in the frame's screen list; Button is true in the frame the host clicks it.
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
			if (!image) throw new ArgumentNullException("texture");
			Engine.AddScreen("texture", image.name, position);
		}
		public static void Label(Rect position, string text) { Engine.AddScreen("label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static bool Button(Rect position, string text)
		{
			Engine.AddScreen("button", text, position);
			return Engine.Clicked(position, text);
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
	}

	// Its rect is the transform's viewport position in pixels plus pixelInset, from the bottom left.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		internal Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return ScreenRect().Contains((Vector2)screenPosition); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
