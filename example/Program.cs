// The example host: the console's part of what Unity does. It loads a game's first scene, then reads
// commands from standard input, one a line, until the input ends or the game quits.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- hunt|hte|fire [PREFS_FILE]");
			return 2;
		}
		Host.Start(args[0], args.Length > 1 ? args[1] : null);
		string line;
		while (!Host.Quitted && (line = Console.ReadLine()) != null)
			Console.Write(Host.Command(line));
		if (Host.Quitted) Console.WriteLine("quit");
		return 0;
	}
}
