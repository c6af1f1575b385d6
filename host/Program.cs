// The start's console: one typed command a line (a file can be piped in), until quit or the end.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Console.Write(GameHost.Run(line));
			if (line.Trim() == "quit" || Engine.QuitRequested) break;
		}
	}
}
