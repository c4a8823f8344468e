// Test helper: a fresh world with the host's scenes, driven by the host's own typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly Host host = new Host();
	public string screen;

	public Play(bool withProfile = true, int width = 1024, int height = 768)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "bet-race-tests.prefs"));
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GameStatus.steeringSensitivity = 25;
		GameStatus.rotationDamping = 3;
		Speedo.speed = 0;
		Screen.SetResolution(width, height, false);
		screen = host.Start();
		if (withProfile) Do("click Player", "click Player1", "click Select");
	}

	public string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			screen = host.Do(command);
			Assert.DoesNotContain("nothing to click", screen);
		}
		return screen;
	}

	/// <summary>Buys car 1, picks the track and starts a quick race; with go, waits for the start.</summary>
	public string QuickRace(string track = "Track 1 Normal 1 $100", bool go = true)
	{
		Do("click New Game", "click Quick Race", "click Car 1 (Locked) $500", "click Buy", "click Next", "click " + track, "click Start Game");
		return go ? Do("wait 8") : screen;
	}

	public static GameObject Find(string name) { return Host.Find(name); }
	public static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
	public static int Money { get { return PlayerPrefs.GetInt("Player1Money"); } }
}
