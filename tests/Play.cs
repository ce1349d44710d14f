// Starts a game through the example host with saved progress, and types commands as a player would.
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// Saved progress as "Key=Value"; an int is written "Key=#5".
	public static void Start(string game, params string[] prefs)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs.Select(p =>
		{
			string[] kv = p.Split('=');
			return kv[1].StartsWith("#") ? kv[0] + "\tint\t" + kv[1].Substring(1) : kv[0] + "\tstring\t" + kv[1];
		}));
		Host.Start(game, file);
	}

	public static string Do(string commands)
	{
		return string.Concat(commands.Split('\n').Select(Host.Command));
	}
}
