// The start: plays Unity's part for the scene named on the command line ("Game" when none is named),
// reading commands from standard input, one a line. Options: --seed N, --prefs FILE, --debug (the debug helpers in the scene).
using System;
using System.Globalization;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string scene = "Game", prefs = "playerprefs.txt";
		int seed = 0;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--debug") GameScene.debugTools = true;
			else scene = args[i];
		}
		var runner = new Runner(prefs, seed) { Print = Console.WriteLine };
		runner.StartLater(scene);
		string line;
		while ((line = Console.ReadLine()) != null) runner.Execute(line);
		runner.Quit();
		return 0;
	}
}
