// The host example: starts the game in the MainMenu scene, then reads one command a line from standard
// input and prints the screen of the last frame after each (HOST.md). Frames take their real length and,
// as in Unity's player, keep running while nobody types; the player prefs are saved when the program ends.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		var host = new Host { realTime = true };
		Engine.Logged += line => Console.WriteLine("log: " + line);
		Console.WriteLine(host.Start());
		// Lines are read on their own thread and carried out between frames.
		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string typed;
			while ((typed = Console.ReadLine()) != null) lines.Add(typed);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		while (!Application.quitRequested && !lines.IsCompleted)
		{
			if (lines.TryTake(out string line))
			{
				Console.WriteLine(host.Do(line));
				Console.WriteLine("----");
			}
			else host.Run(Engine.frameLength);
		}
	}
}
