// The start: does the Unity player's part. It starts the stand-in engine, loads the first scene and runs frames,
// reading one command a line from standard input (DESIGN.md "The player").
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Player player = new Player(Console.Out);
		player.Start();
		bool terminal = !Console.IsInputRedirected;
		for (;;)
		{
			if (terminal) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null || !player.Command(line)) break;
		}
		player.Quit();
		return 0;
	}
}
