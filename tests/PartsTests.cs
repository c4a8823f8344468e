/*
 * Exercises three separate game parts through the Play helper: preview sizing against screen
 * resolution, the touch-pad-driven car, and score bookkeeping. Each test builds a fresh Play, sets
 * up objects or static fields, advances the host clock with host.Run, then asserts on component
 * fields. GameStatus counters are static, so the score test sets them itself before asserting.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
	[Fact]
	public void AspectCorrectionKeepsThePictureShapeAndGuiResizeScalesWithTheResolution()
	{
		var play = new Play(width: 1280, height: 720);
		// Expected x scale is 0.5 × (720 / 1280) × (800 / 600) = 0.5 × 0.5625 × 1.3333 = 0.375.
		Assert.Equal(0.5f * 720 / 1280 * 800 / 600, Play.Find("TrackPreview").transform.localScale.x, 4);
		// 480 is 0.375 of the 1280 screen width; after switching to 1920x1080 the same fraction
		// gives 720, and the other preview's 540 height is half of 1080.
		Assert.Equal(480, Play.Get<GUITexture>("CarPreview").pixelInset.width, 3);
		play.Do("click Options", "click Graphics", "click 1920x1080");
		Assert.Equal(720, Play.Get<GUITexture>("CarPreview").pixelInset.width, 3);
		Assert.Equal(540, Play.Get<GUITexture>("TrackPreview").pixelInset.height, 3);
	}

	[Fact]
	public void TheAndroidCarTakesTorqueFromOnePadAndSteeringFromTheOther()
	{
		// No profile is picked, so the hand-built car below is the only driver.
		var play = new Play(withProfile: false);
		var car = new GameObject("AndroidCar");
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			var wheel = new GameObject("Wheel" + i);
			wheel.transform.parent = car.transform;
			wheels[i] = wheel.AddComponent<WheelCollider>();
		}
		var drive = car.AddComponent<PlayerCarAndroid_Script>();
		drive.FrontLeftWheel = wheels[0]; drive.FrontRightWheel = wheels[1]; drive.BackLeftWheel = wheels[2]; drive.BackRightWheel = wheels[3];
		drive.GearRatio = new[] { 4.31f, 2.71f, 1.88f };
		drive.moveTouchPad = new GameObject("MovePad").AddComponent<Joystick>();
		drive.throtleTouchPad = new GameObject("SteerPad").AddComponent<Joystick>();
		// Torque is read from moveTouchPad's y and steering from throtleTouchPad's x, so each pad
		// gets a value on a single axis.
		drive.moveTouchPad.position = new Vector2(0, 0.5f);
		drive.throtleTouchPad.position = new Vector2(-0.5f, 0);
		play.host.Run(0.1f);
		// Rear torque in first gear at half pad: -600 × 4.31 × 3.21 × 0.5 × 100 ≈ -415,053.
		Assert.Equal(-600 * 4.31f * 3.21f * 0.5f * 100, wheels[2].motorTorque, 0);
		Assert.Equal(-17.5f, wheels[0].steerAngle);
		// With both rear wheels at zero rpm, pitch sits at its 0.5 base.
		Assert.Equal(0.5f, car.audio.pitch);

		// 800 rpm on both rear wheels must shift up to gear index 1, whose ratio is 2.71.
		wheels[2].rpm = wheels[3].rpm = 800;
		play.host.Run(0.1f);
		Assert.Equal(1, drive.CurrentGear);
		// Pitch now uses the new ratio: 800 × 2.71 × 3.21 / 7000 + 0.5 ≈ 1.494.
		Assert.Equal(800 * 2.71f * 3.21f / 7000 + 0.5f, car.audio.pitch, 3);
	}

	[Fact]
	public void GetScoreWeighsKillsSurvivorsAndDeathsOverTheLevelTimeAndAddsToTheTotals()
	{
		var play = new Play(withProfile: false);
		var status = (GameStatus)Object.FindObjectOfType(typeof(GameStatus));
		// enemiesOnLevel is set before ResetScore so that survivors come out as 12 - 10 = 2.
		GameStatus.enemiesOnLevel = 12;
		status.ResetScore();
		GameStatus.enemiesKilled = 10;
		GameStatus.playerDeaths = 1;
		play.host.Run(60);
		status.GetScore();
		Assert.Equal(2, GameStatus.enemiesLeftAlive);
		Assert.Equal(60, GameStatus.levelTime, 1);
		// 100000 × 901 / 60 s ≈ 1,501,667.
		Assert.Equal(100000 * 901 / GameStatus.levelTime, GameStatus.levelScore, 0);
		// A second GetScore adds the same level again, doubling the kill total to 20 and the total
		// score.
		status.GetScore();
		Assert.Equal(20, GameStatus.totalEnemiesKilled);
		Assert.Equal(2 * GameStatus.levelScore, GameStatus.totalScore);
		status.ResetTotalScore();
		Assert.Equal(0, GameStatus.totalScore);
		Assert.Equal(0, GameStatus.totalEnemiesKilled);
	}
}
