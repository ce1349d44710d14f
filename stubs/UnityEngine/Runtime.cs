// Engine stand-in for Unity: MonoBehaviour, Time, Input, Screen, Application, PlayerPrefs, Debug,
// Resources and Social, with only the members the scripts call. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Clone()
		{
			MonoBehaviour m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			return m;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.scaledTime + time });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.scaledTime + time, repeat = repeatRate });
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this };
			r.stack.Push(routine);
			Engine.routines.Add(r);
			Engine.Resume(r);
			return new Coroutine();
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// isDone is fixed at false in this stub, so a wait on it never ends; in Unity it turns
		/// true once the load is done.
		/// </summary>
		public bool isDone { get { return false; } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float time { get { return Engine.scaledTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static float axisH, axisV;

		internal static void Clear()
		{
			touchList.Clear();
			down.Clear();
			up.Clear();
		}

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0 || touchList.Any(t => t.phase == TouchPhase.Began); } }
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return axisH;
			if (axisName == "Vertical") return axisV;
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720 and can be overwritten; in Unity width and height are
		/// read-only and give the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get; internal set; }
		/// <summary>
		/// This is true only on Android here; in Unity it is also true on iPhone and other handheld
		/// platforms.
		/// </summary>
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android; } }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else Engine.pendingLevel = index;
		}
		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return new AsyncOperation();
		}
		/// <summary>
		/// This only logs and sets Engine.Quitted; a built Unity player shuts down.
		/// </summary>
		public static void Quit()
		{
			Engine.Log("Application.Quit");
			Engine.Quitted = true;
		}
		/// <summary>
		/// This only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	// Kept in a file that the host names, so progress stays between runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2));
				if (p[1] == "int") values[p[0]] = int.Parse(v);
				else if (p[1] == "float") values[p[0]] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else values[p[0]] = v.Replace("\\n", "\n");
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(v => v.Key); } }

		static void Set(string key, object value)
		{
			values[key] = value;
			// Every set rewrites the whole file at once; Unity keeps changes in memory until Save
			// or a normal quit.
			Save();
		}
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t"
				+ (v.Value is float ? ((float)v.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : v.Value.ToString().Replace("\n", "\\n"))));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// It is logged exactly as Log is, with no error level, unlike Unity's console.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public static class Resources
	{
		// The placeholder of that name from Resources beside the build, or null where there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir) || !Directory.GetFiles(dir, path + ".*").Any(f => Path.GetFileNameWithoutExtension(f) == path)) return null;
			if (systemTypeInstance == typeof(AudioClip)) return AudioClip.Create(path, 44100, 1, 44100, false);
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) return new Texture2D(1, 1) { name = path };
			return null;
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
