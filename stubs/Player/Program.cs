// Unity player stand-in: the console start; loads LoadingScene, then reads one command a line from standard input.
using System;

namespace Player
{
	// Data folder: --data DIR, else the DATA_DIR environment variable, else ./data.
	// Server: the GAME_SERVER environment variable, else http://127.0.0.1:8090/.
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
				Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:8090/");
			string data = Environment.GetEnvironmentVariable("DATA_DIR");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data")
					data = args[i + 1];
			var player = new GamePlayer(Console.Out);
			player.Start(string.IsNullOrEmpty(data) ? "data" : data, "LoadingScene");
			string line;
			while ((line = Console.ReadLine()) != null && player.Apply(line))
			{
			}
			return 0;
		}
	}
}
