// The host example: starts the game in the MainMenu scene, then reads one command a line from standard
// input and prints the screen of the last frame after each (HOST.md). Frames take their real length;
// the player prefs are saved on quit and when the program ends.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		var host = new Host { realTime = true };
		Engine.Logged += line => Console.WriteLine("log: " + line);
		Console.WriteLine(host.Start());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine(host.Do(line));
			Console.WriteLine("----");
		}
	}
}
