// Runs the typed commands against the engine stand-in: frames, input, clicks, and what the screen,
// the PlayerPrefs and the scene's objects show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Program's read loop checks this before each line, so input stops being read as soon as the
	/// engine reports a quit.
	/// </summary>
	public static bool Quitted { get { return Engine.Quitted; } }
	/// <summary>
	/// Each static field of the game scripts, keyed to the value it held the first time Start ran;
	/// later runs restore from it.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> launch = new System.Collections.Generic.Dictionary<FieldInfo, object>();

	/// <summary>
	/// The order matters: the build list is cleared and refilled before the engine starts at scene
	/// index 0, and the static reset comes before any scene script runs. An unknown GAME throws
	/// after the build list is already cleared.
	/// </summary>
	public static void Start(string game, string prefsFile)
	{
		Engine.ClearBuildList();
		if (game == "hunt") Hunt.Register();
		else if (game == "hte") Hte.Register();
		else if (game == "fire") Fire.Register();
		else throw new ArgumentException("GAME is one of hunt, hte, fire");
		// A new run starts with the scripts' static fields as at launch.
		foreach (Type t in typeof(GamePlayScript).Assembly.GetTypes().Concat(typeof(AdCallerScript).Assembly.GetTypes()))
		{
			// Reading a static field of an open generic type throws, so such types are skipped.
			if (t.IsGenericTypeDefinition) continue;
			// Invoking a type initializer again does not rerun it, so the values are kept from the first run.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsLiteral && t.Namespace != "UnityEngine" && !t.FullName.StartsWith("UnityEngine"))
				{
					// Only fields that can be assigned reach here, since readonly and const fields
					// are filtered out above. The first run records each value and every run
					// writes it back.
					if (!launch.ContainsKey(f)) launch[f] = f.GetValue(null);
					f.SetValue(null, launch[f]);
				}
		}
		// A fixed seed makes each run draw the same random sequence.
		UnityEngine.Random.InitState(1);
		Engine.Start(0, prefsFile);
		Engine.Step();
	}

	/// <summary>
	/// Parsing with the invariant culture means "0.5" reads as one half whatever the machine's
	/// locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static string Command(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		// This keeps the inner spaces of the arguments: "click Play Game" gives "Play Game".
		string rest = line.Trim().Substring(p[0].Length).Trim();
		try
		{
			switch (p[0])
			{
				case "wait":
					Engine.Run(F(p[1]));
					return "";
				case "click":
					// The text must match a button on screen exactly, or nothing is clicked.
					if (!Engine.ScreenList.Any(i => i.kind == "button" && i.text == rest)) return "no button \"" + rest + "\"\n";
					Engine.Click(rest);
					Engine.Step();
					Engine.Step();
					return "";
				case "tap":
					Engine.Touch(F(p[1]), F(p[2]), TouchPhase.Began);
					Engine.Step();
					Engine.Touch(F(p[1]), F(p[2]), TouchPhase.Ended);
					Engine.Step();
					return "";
				case "hold":
					Engine.Touch(F(p[1]), F(p[2]), TouchPhase.Began);
					Engine.Step();
					// For example, hold 100 100 1 with a 0.02 frame time gives 50. The Began frame
					// and 49 Stationary frames then fill 50 frames before Ended, and the hold
					// stops early on a quit.
					for (int i = Mathf.RoundToInt(F(p[3]) / Engine.FrameTime); i > 1 && !Quitted; i--)
					{
						Engine.Touch(F(p[1]), F(p[2]), TouchPhase.Stationary);
						Engine.Step();
					}
					Engine.Touch(F(p[1]), F(p[2]), TouchPhase.Ended);
					Engine.Step();
					return "";
				case "key":
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
					Engine.Step();
					Engine.Step();
					return "";
				case "axis":
					Engine.SetAxes(F(p[1]), F(p[2]));
					return "";
				case "tilt":
					Engine.Tilt(new Vector3(F(p[1]), F(p[2]), F(p[3])));
					return "";
				case "send":
					return Send(p[1], p[2]);
				case "screen":
					return Screen();
				case "prefs":
					return string.Concat(PlayerPrefs.All.Select(v => v.Key + " = " + v.Value + "\n"));
				case "where":
					GameObject g = Engine.FindAny(rest);
					if (!g) return "no object \"" + rest + "\"\n";
					return rest + " at " + g.transform.position + (g.activeInHierarchy ? " active" : " inactive") + "\n";
				default:
					return "unknown command " + p[0] + "\n";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "bad command: " + line + "\n";
		}
	}

	// What a uGUI button does: a message to the active object of that name, or a static method of that class.
	static string Send(string target, string method)
	{
		// GameObject.Find sees only active objects. A name that is neither an active object nor a
		// type with that static parameterless method gets the "no object" reply.
		GameObject g = GameObject.Find(target);
		if (g) g.SendMessage(method);
		else
		{
			Type t = typeof(GamePlayScript).Assembly.GetType(target);
			MethodInfo m = t == null ? null : t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return "no object \"" + target + "\"\n";
			m.Invoke(null, null);
		}
		Engine.Step();
		return "";
	}

	static string Screen()
	{
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (ScreenItem i in Engine.ScreenList)
		{
			s.Append("  " + i.kind + " \"" + i.text + "\"");
			// Text items print without a rect, and alpha is printed only when it is below 1.
			if (i.kind != "text") s.Append(" " + i.rect);
			if (i.alpha < 1) s.Append(" alpha " + i.alpha.ToString("F2", CultureInfo.InvariantCulture));
			s.Append("\n");
		}
		foreach (string l in Engine.TakeLog()) s.Append("log: " + l + "\n");
		return s.ToString();
	}
}
