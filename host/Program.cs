// Starts the game: `dotnet run --project host [-- --data DIR]`, then typed commands on standard input.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = "savedata";
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data") data = args[i + 1];
			Game game = new Game(data, Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				try
				{
					if (!game.Run(line)) break;
				}
				catch (ArgumentException e)
				{
					Console.Error.WriteLine(e.Message);
				}
			}
			return 0;
		}
	}
}
