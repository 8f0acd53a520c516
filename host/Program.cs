// The player's entry: builds the start scene, then reads one command a line from standard input.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var player = new Player(Console.Out);
			player.Start();
			string line;
			while (!player.Quit && (line = Console.ReadLine()) != null)
				player.Execute(line);
			player.Execute("quit");
			return 0;
		}
	}
}
