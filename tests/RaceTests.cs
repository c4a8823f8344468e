/*
 * Drives whole races through the Play helper, covering buying and starting, the countdown,
 * checkpoints and laps, player and AI wins, driving and AI physics, wheels and speedo, crashes,
 * the pause menu, the camera and gizmos. Host commands such as trigger, wheel, axis, velocity,
 * collide, key and wait stand in for play, and assertions read the returned screen text, component
 * fields, PlayerPrefs, Time or the loaded level. QuickRace buys car 1 for 500, picks Track 1
 * Normal 1 at 100, and waits 8 seconds for the start unless go is false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void StartGameChargesTheTrackAndLoadsItsLevel_AnUnaffordableTrackIsRefused()
	{
		var play = new Play();
		play.Do("click New Game", "click Quick Race", "click Car 1 (Locked) $500", "click Buy", "click Next");
		// The 550 track costs more than the 500 left after the car, so Start Game must neither
		// fade nor charge.
		play.Do("click Track 2 Reverse 1 (Locked) $550", "click Start Game");
		Assert.Null(Play.Find("Fade"));
		Assert.Equal(500, Play.Money);

		play.Do("click Track 1 Normal 2 $150", "click Start Game");
		Assert.Equal(350, Play.Money);
		// The reward stored is 300, twice the 150 fee just paid.
		Assert.Equal(300, PlayerPrefs.GetInt("PossibleReward"));
		Assert.NotNull(Play.Find("Fade"));
		// The fade runs 2.5 seconds before Track1 is loaded.
		play.Do("wait 2.5");
		Assert.Equal("Track1", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Track"));
	}

	[Fact]
	public void CarsSpawnAtTheMarkersAndDriveOnlyAfterReadySetGo()
	{
		var play = new Play();
		// go: false stops before the countdown so its texts can be recorded from the first frame.
		play.QuickRace(go: false);
		play.Do("wait 2.5");
		Assert.Equal(new Vector3(0, 0.5f, 0), Play.Find("Car1(Clone)").transform.position);
		Assert.Equal(new Vector3(5, 0.5f, 0), Play.Find("AICar(Clone)").transform.position);
		Assert.NotNull(Play.Find("AIWaypoints(Clone)"));
		// The player script stays disabled until the countdown ends.
		Assert.False(Play.Get<PlayerCar_Script>("Car1(Clone)").enabled);

		var shown = new List<string>();
		// Steps 300 single frames, keeping each new Race text that is not an "00:" timer reading,
		// so repeats across frames are recorded once.
		for (int frame = 0; frame < 300; frame++)
		{
			play.host.Run(Engine.frameLength);
			string text = Play.Get<TextMesh>("Race").text;
			if (shown.LastOrDefault() != text && !text.StartsWith("00:")) shown.Add(text);
		}
		Assert.Equal(new[] { "", "Ready", "Set", "Go" }, shown);
		Assert.StartsWith("00:0", Play.Get<TextMesh>("Race").text);
		Assert.True(Play.Get<PlayerCar_Script>("Car1(Clone)").enabled);
		Assert.True(Play.Get<AICar_Script>("AICar(Clone)").enabled);
	}

	[Fact]
	public void CheckpointsInOrderCountLapsAndThePlayerFirstHomeWinsTheTrack()
	{
		var play = new Play();
		play.QuickRace();
		// Checkpoint1 before the start line has been crossed is ignored.
		play.Do("trigger Checkpoint1 PlayerCollider");
		Assert.DoesNotContain("Checkpoint:", play.screen);
		play.Do("trigger PlayerWaypoints PlayerCollider");
		Assert.Contains("text CheckpointText: Checkpoint: 1 Lap: 1\n", play.screen);
		// The next checkpoint due is shown at alpha 0.8 and the one just passed at 0.2.
		Assert.Equal(0.8f, Play.Get<Renderer>("Checkpoint1").material.color.a);
		Assert.Equal(0.2f, Play.Get<Renderer>("PlayerWaypoints").material.color.a);

		play.Do("trigger Checkpoint1 PlayerCollider", "trigger Checkpoint2 PlayerCollider", "trigger PlayerWaypoints PlayerCollider");
		Assert.Contains("text GUI_GameCondition: You Win\n", play.screen);
		Assert.Equal("Complete", PlayerPrefs.GetString("Player1Track1"));
		Assert.True(PlayerPrefs.GetFloat("Player1Track1Minutes") < 99);
		// 500 - 100 for the track, plus a 200 reward, which is twice the 100 fee.
		Assert.Equal(400 + 200, Play.Money);

		play.Do("wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The profile must be picked again after returning to MainMenu; the car is already owned,
		// so no Buy click follows.
		play.Do("click Player", "click Player1", "click Select");
		play.Do("click New Game", "click Quick Race", "click Next", "click Track 1 Normal 1 $100");
		Assert.Contains("Track Info: Complete\n", play.screen);
		Assert.DoesNotContain("No time record", play.screen);
	}

	[Fact]
	public void TheAiCarCrossingTheLineTwiceFiveSecondsApartWins()
	{
		var play = new Play();
		play.QuickRace();
		// Two crossings with no time between count as a single lap.
		play.Do("trigger PlayerWaypoints AICar(Clone)", "trigger PlayerWaypoints AICar(Clone)");
		Assert.Equal(1, Play.Get<AICar_Lap>("AICar(Clone)").lap);
		play.Do("wait 5", "trigger PlayerWaypoints AICar(Clone)");
		Assert.Contains("text GUI_GameCondition: AiWin\n", play.screen);
		// An AI win pays nothing, leaving 500 - 100.
		Assert.Equal(400, Play.Money);
		Assert.Equal("Not Complete", PlayerPrefs.GetString("Player1Track1"));
	}

	[Fact]
	public void ThePlayerCarDrivesBrakesSteersShiftsAndGoesBackToTheLastCheckpoint()
	{
		var play = new Play();
		play.QuickRace();
		var car = Play.Get<PlayerCar_Script>("Car1(Clone)");
		play.Do("axis Vertical 1", "wheel BackLeftWheel rpm 800", "wheel BackRightWheel rpm 800", "wait 0.1");
		// Full throttle in gear 1: -600 × 2.71 × 3.21 × 100 ≈ -521,946, with no pad factor.
		Assert.Equal(-600 * 2.71f * 3.21f * 100, car.BackLeftWheel.motorTorque, 0);
		Assert.Equal(1, car.CurrentGear);
		Assert.Equal(0, car.BackLeftWheel.brakeTorque);
		Assert.Equal(800 * 2.71f * 3.21f / 7000 + 0.5f, car.audio.pitch, 3);

		// At speed with no input, neither motor nor brake torque is applied.
		play.Do("velocity Car1(Clone) 0 0 60", "axis Vertical 0", "wait 0.1");
		Assert.Equal(0, car.BackLeftWheel.motorTorque);
		Assert.Equal(0, car.BackLeftWheel.brakeTorque);
		play.Do("velocity Car1(Clone) 0 0 0", "wait 0.1");
		// Standing still with no input brakes at 50000 and sets the front sideways extremumSlip to
		// 0.
		Assert.Equal(50000, car.BackLeftWheel.brakeTorque);
		Assert.Equal(0, car.FrontLeftWheel.sidewaysFriction.extremumSlip);

		play.Do("axis Horizontal 1");
		// At rest, full steering input gives the 25 sensitivity that Play sets.
		Assert.Equal(25, car.FrontLeftWheel.steerAngle);
		play.Do("velocity Car1(Clone) 0 0 60", "wait 0.1");
		// At 60: Lerp(10, 25, 50/60) / 4 = 22.5 / 4 = 5.625 degrees.
		Assert.Equal(Mathf.Lerp(10, 25, 50 / 60f) / 4, car.FrontLeftWheel.steerAngle, 3);

		// After the start line and Checkpoint1, key r puts the car at that checkpoint's position.
		play.Do("trigger PlayerWaypoints PlayerCollider", "trigger Checkpoint1 PlayerCollider", "key r");
		Assert.Equal(new Vector3(0, -0.8f, 70), car.transform.position);
		// With a wheel off the ground, the car is still in place after 2 seconds and moved to
		// Checkpoint2 by 3 seconds.
		play.Do("trigger Checkpoint2 PlayerCollider", "wheel FrontLeftWheel grounded false", "wait 2");
		Assert.Equal(new Vector3(0, -0.8f, 70), car.transform.position);
		play.Do("wait 1");
		Assert.Equal(new Vector3(60, -0.8f, 70), car.transform.position);
	}

	[Fact]
	public void TheAiCarSteersToItsWaypointsTakesTheirBrakeShiftsAndResetsAfterFiveSeconds()
	{
		var play = new Play();
		play.QuickRace();
		var ai = Play.Get<AICar_Script>("AICar(Clone)");
		// On the first frames the AI already steers negative and applies drive torque.
		Assert.True(ai.FrontLeftWheel.steerAngle < 0);
		Assert.True(ai.BackLeftWheel.motorTorque < 0);
		ai.BackLeftWheel.rpm = ai.BackRightWheel.rpm = 1000;
		play.Do("wait 0.1");
		// 1000 rpm on the rear wheels must reach gear index 5.
		Assert.Equal(5, ai.CurrentGear);

		play.Do("wait 5");
		// After 5 seconds the AI is reset to (0, 0, 60) with no brake; after 5 more it is at (60,
		// 0, 60) with a brake of 2000.
		Assert.Equal(new Vector3(0, 0, 60), ai.transform.position);
		Assert.Equal(0, ai.BackLeftWheel.brakeTorque);
		play.Do("wait 5");
		Assert.Equal(new Vector3(60, 0, 60), ai.transform.position);
		Assert.Equal(2000, ai.BackLeftWheel.brakeTorque);
	}

	[Fact]
	public void WheelScriptsActOnTheWheelsAndTheSpeedoNeedleFollowsTheSpeed()
	{
		var play = new Play();
		play.QuickRace();
		GameObject car = Play.Find("Car1(Clone)");
		var wheel = Play.Get<WheelCollider>("FrontLeftWheel");
		wheel.radius = 1;
		play.Do("wait 0.1");
		// A frame later the wheel script has restored radius 0.33 and spring 8500.
		Assert.Equal(0.33f, wheel.radius);
		Assert.Equal(8500, wheel.suspensionSpring.spring);
		Assert.Equal(0.4f, Play.Find("FrontLeftWheelMesh").transform.position.y, 4);
		car.transform.position = new Vector3(0, 0.3f, 0);
		play.Do("wait 0.1");
		// With the car lowered to 0.3, the wheel mesh ends up at 0.33, the wheel radius.
		Assert.Equal(0.33f, Play.Find("FrontLeftWheelMesh").transform.position.y, 4);

		play.Do("wheel FrontRightWheel grounded false", "wait 0.1");
		// One wheel off the ground must push the car's vertical velocity upward.
		Assert.True(car.rigidbody.velocity.y > 0);

		play.Do("velocity Car1(Clone) 0 0 50", "wait 0.1");
		Assert.Contains("texture   Speedo dial\n", play.screen);
		// At speed 50, the needle is drawn rotated 135 degrees.
		Assert.Contains("texture   Speedo needle (rotated 135)\n", play.screen);
	}

	[Fact]
	public void ACrashWithTheAiCarAbove1000RestartsTheLevelInSlowMotion()
	{
		var play = new Play();
		play.QuickRace();
		GameObject car = Play.Find("Car1(Clone)");
		// An impact of exactly 1000 is not a crash; 1001 is.
		play.Do("collide Car1(Clone) AICarCollider 1000");
		Assert.DoesNotContain("You Crashed", play.screen);
		play.Do("collide Car1(Clone) AICarCollider 1001");
		Assert.Contains("text GUI_GameCondition: You Crashed\n", play.screen);
		Assert.Equal(0.2f, Time.timeScale);
		play.Do("wait 12");
		// At 0.2 time scale the reload has not happened after 12 seconds of waiting but has after
		// 13, with time scale back at 1.
		Assert.Same(car, Play.Find("Car1(Clone)"));
		play.Do("wait 1");
		Assert.Equal("Track1", Application.loadedLevelName);
		Assert.NotSame(car, Play.Find("Car1(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapePausesAndThePauseMenuContinuesRestartsOrGoesBackToTheMenu()
	{
		var play = new Play();
		play.QuickRace("Track 1 Reverse 1 $250");
		GameObject car = Play.Find("Car1(Clone)");
		// The reverse track spawns the player at z 20 rather than 0.
		Assert.Equal(new Vector3(0, 0.5f, 20), car.transform.position);
		play.Do("key escape");
		Assert.Contains("label     Paused\n", play.screen);
		Assert.Contains("button    Restart Level\n", play.screen);
		float frozen = Time.time;
		play.Do("wait 1");
		// While paused, waiting leaves Time.time unchanged.
		Assert.Equal(frozen, Time.time);
		play.Do("click Continue");
		Assert.DoesNotContain("Paused", play.screen);
		Assert.True(Time.time > frozen);

		play.Do("key escape", "click Restart Level", "wait 2.5");
		Assert.NotSame(car, Play.Find("Car1(Clone)"));
		GameStatus status = (GameStatus)Object.FindObjectOfType(typeof(GameStatus));
		play.Do("key escape", "click Main Menu", "wait 2.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Going to the main menu replaces the GameStatus object.
		Assert.NotSame(status, Object.FindObjectOfType(typeof(GameStatus)));
	}

	[Fact]
	public void TheCameraFollowsTheCarAndTheWaypointGizmosMarkEveryWaypoint()
	{
		var play = new Play();
		play.QuickRace();
		Assert.Same(Play.Find("Car1(Clone)").transform, Play.Get<SmoothFollow>("Main Camera").target);
		Play.Get<DrawWaypointGizmos_Script>("AIWaypoints(Clone)").OnDrawGizmos();
		Assert.Equal(5, Gizmos.spheres.Count);
		// Five spheres are drawn, the fourth at (60, 0, 0).
		Assert.Equal(new Vector3(60, 0, 0), Gizmos.spheres[3].Key);
	}
}
