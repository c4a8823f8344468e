/*
 * Menu tests drive one in-process run through Play with typed commands ("click", "set" by
 * on-screen control number, "hover") and check the screen text together with the engine's static
 * state: PlayerPrefs, Screen, QualitySettings, AudioListener and Application. NextRunTests instead
 * starts two HostProcess runs in turn on one prefs file, so only what was written to that file can
 * carry across.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartMenuSpawnsGameStatusAndOffersOnlyPlayerWithoutAProfile()
	{
		var play = new Play(withProfile: false);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType(typeof(GameStatus)));
		// Without a profile the screen ends with just two numbered controls, the title label and
		// the Player button.
		Assert.EndsWith("\n  1 label     Bet Race\n  2 button    Player\n", play.screen);
		// Selecting a profile is what opens the main menu with its seven buttons.
		play.Do("click Player", "click Player1", "click Select");
		foreach (string button in new[] { "New Game", "New Multiplayer Game", "Player", "Achievements", "Options", "Credits", "Quit" })
			Assert.Contains("button    " + button + "\n", play.screen);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void NewProfileGetsMoneyOnceSelectSeedsRecordsAndResetClears()
	{
		var play = new Play(withProfile: false);
		// Player2 has no saved money in this run, so opening it shows the starting grant of 1000.
		play.Do("click Player", "click Player2");
		Assert.Contains("Money 1000", play.screen);
		play.Do("click Select");
		Assert.Equal(2, PlayerPrefs.GetInt("Player"));
		Assert.Equal("Not Complete", PlayerPrefs.GetString("Player2Track7"));
		// Select seeds every record, writing 99 as the time for each track and exam that has no
		// time yet.
		Assert.Equal(99f, PlayerPrefs.GetFloat("Player2Track7Minutes"));
		Assert.Equal(99f, PlayerPrefs.GetFloat("Player2Exam3Minutes"));

		// With money set to 0, reopening the profile still shows 0, so the 1000 is given once and
		// not each time the profile is opened.
		PlayerPrefs.SetInt("Player2Money", 0);
		play.Do("click Player", "click Player2");
		Assert.Contains("Money 0", play.screen);

		PlayerPrefs.SetInt("Player2Car3Buyed", 1);
		PlayerPrefs.SetString("Player2Track7", "Complete");
		PlayerPrefs.SetFloat("Player2Exam3Minutes", 1);
		PlayerPrefs.SetString("Player2Exam3Status", "Complete");
		play.Do("click Reset");
		Assert.Equal(1000, PlayerPrefs.GetInt("Player2Money"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player2Car3Buyed"));
		Assert.Equal("Not Complete", PlayerPrefs.GetString("Player2Track7"));
		Assert.Equal(99f, PlayerPrefs.GetFloat("Player2Exam3Minutes"));
		// An empty status is also what the stub returns for a missing key, so this passes whether
		// Reset deletes the key or writes an empty string.
		Assert.Equal("", PlayerPrefs.GetString("Player2Exam3Status"));
	}

	[Fact]
	public void AchievementsComeFromPrefsShowTheirTextOnHoverAndHideOnBack()
	{
		var play = new Play();
		for (int track = 1; track <= 6; track++) PlayerPrefs.SetString("Player1Track" + track, "Complete");
		PlayerPrefs.SetString("Player1Exam3AccivementStatus", "Yes");
		PlayerPrefs.SetString("Player1ChampionshipStatus", "Complete");
		play.Do("click Achievements");
		// Eighteen achievement pictures are shown whichever are earned; the Achievement or No
		// achievement text tells earned ones from the rest.
		Assert.Equal(18, play.screen.Split('\n').Count(line => line.StartsWith("picture Achievement")));
		Assert.Contains("picture Achievement1: Achievement 1\n", play.screen);
		Assert.Contains("picture Achievement2: No achievement 2\n", play.screen);
		Assert.Contains("picture Achievement5: No achievement 5\n", play.screen);
		Assert.Contains("picture Achievement6: Achievement 6\n", play.screen);
		Assert.Contains("picture Achievement9: Achievement 9\n", play.screen);

		play.Do("hover Achievement1");
		Assert.Contains("box       Achievement earned: tracks 1 to 6\n", play.screen);
		// Mouse y counts up from the screen bottom while GUI y counts down from the top; for
		// example, height 768 and mouse y 300 put the box at 768 - 300 - 100 = 368, that is 100
		// above the pointer.
		Assert.Equal(Screen.height - Input.mousePosition.y - 100, GUI.controls.Single(c => c.kind == "box").rect.y, 3);
		play.Do("unhover", "hover Achievement2");
		Assert.Contains("box       No achievement yet: tracks 7 to 12\n", play.screen);
		play.Do("unhover", "click Back");
		Assert.DoesNotContain("picture Achievement", play.screen);
	}

	[Fact]
	public void OptionsSetVolumeResolutionFullscreenQualityAndSteering()
	{
		var play = new Play();
		// Control 7 on the options screen is the volume slider, and it writes AudioListener.volume
		// directly.
		play.Do("click Options", "set 7 0.4");
		Assert.Equal(0.4f, AudioListener.volume, 3);
		Assert.Contains("Volume: 0.4", play.screen);

		play.Do("click Graphics", "click 1280x720");
		Assert.Contains("Window mode: 1280x720", play.screen);
		play.Do("click Switch to fullscreen mode");
		Assert.True(Screen.fullScreen);
		Assert.Contains("Fullscreen mode: 1280x720", play.screen);
		// Quality starts at Good, so one Increase gives Beautiful, and two Decrease steps then
		// give Simple.
		play.Do("click Increase");
		Assert.Contains("Quality: Beautiful", play.screen);
		play.Do("click Decrease", "click Decrease");
		Assert.Contains("Quality: Simple", play.screen);

		// A steering value of 99 is stored and shown as 35, so the slider's upper bound wins over
		// the typed value.
		play.Do("click Game", "set 11 99", "set 13 4");
		Assert.Contains("Steering Sensitivity: 35", play.screen);
		Assert.Equal(35, PlayerPrefs.GetInt("steeringSensitivity"));
		Assert.Equal(4, PlayerPrefs.GetInt("rotationDamping"));
		play.Do("click System");
		Assert.Contains("Shadows: False", play.screen);
	}

	[Fact]
	public void CreditsListTheLinesAndQuitSavesThePrefs()
	{
		var play = new Play();
		string file = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		// The file is deleted first, so the line found afterwards can only have been written by
		// the Save that Quit performs.
		File.Delete(file);
		play.Do("click Credits");
		Assert.Contains("label     Game design and programming: the Bet Race team\n", play.screen);
		play.Do("click Back", "click Quit");
		Assert.True(Application.quitRequested);
		Assert.Contains("i\tPlayer1Money\t1000", File.ReadAllText(file));
	}

	[Fact]
	public void BuyingACarTakesItsPriceUnlocksAndSelectsIt_TooDearIsRefused()
	{
		var play = new Play();
		// Car 11 costs 5000 and the profile holds 1000, so the purchase is refused and no Buy
		// button is offered; car 1 at 500 then leaves 1000 - 500 = 500.
		play.Do("click New Game", "click Quick Race", "click Car 11  (Locked) $5000");
		Assert.Contains("box       You do not have enough money\n", play.screen);
		Assert.DoesNotContain("button    Buy", play.screen);
		play.Do("click Back", "click Car 1 (Locked) $500", "click Buy");
		Assert.Equal(500, Play.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("CarSelectedPlayer1"));
		Assert.Contains("button    Car 1\n", play.screen);
		Assert.Contains("Car Selected: Car 1", play.screen);
	}
}

public class NextRunTests
{
	[Fact]
	public void SteeringAndDampingAreBackOnTheNextRunAfterQuit()
	{
		string prefs = HostProcess.Profile("options");
		using (var first = new HostProcess(prefs))
		{
			// The quit command makes the host save the prefs and end its process, and Exited waits
			// up to ten seconds for that.
			first.Do("click Options", "click Game", "set 11 30", "set 13 5", "quit");
			Assert.True(first.Exited);
		}
		using (var second = new HostProcess(prefs))
		{
			second.Do("click Options", "click Game");
			Assert.Contains("Steering Sensitivity: 30", second.screen);
			Assert.Contains("Rotation Damping: 5", second.screen);
		}
	}
}
