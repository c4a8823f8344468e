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

	public Play(bool withProfile = true, int money = 0)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "bet-race-tests.prefs"));
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GameStatus.steeringSensitivity = 25;
		GameStatus.rotationDamping = 3;
		Speedo.speed = 0;
		screen = host.Start();
		if (withProfile) Do("click Player", "click Player1", "click Select");
		if (money > 0) PlayerPrefs.SetInt("Player1Money", money);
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

	public static T Get<T>(string objectName) where T : Component { return Host.Find(objectName).GetComponent<T>(); }
}
