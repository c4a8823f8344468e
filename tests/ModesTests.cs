/*
 * Tests of the exam and championship modes, each run through Play, where game time passes only
 * through "wait" commands. Exams are driven by firing the course triggers at chosen times, and
 * races by firing the player's or the AI car's lap triggers. Results are read from the screen text
 * and from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ModesTests
{
	static void StartExam(Play play, int exam)
	{
		// Nine seconds of game time pass after Start Game, so the car is in place before any
		// course trigger fires.
		play.Do("click New Game", "click Driver's License", "click Exam " + exam + " Not Complete", "click Start Game", "wait 9");
	}

	static void DriveTheCourse(Play play)
	{
		// The player's collider enters the course object first and then checkpoints 1 and 2 in
		// that order.
		play.Do("trigger ExamCheckpoints PlayerCollider", "trigger ExamCheckpoint1 PlayerCollider", "trigger ExamCheckpoint2 PlayerCollider");
	}

	[Fact]
	public void AnExamDrivenUnderTheAchievementTimeCompletesItAndKeepsTheBestTime()
	{
		var play = new Play();
		play.Do("click New Game", "click Driver's License", "click Start Game");
		// Start Game with no exam chosen starts nothing, so no Fade object appears.
		Assert.Null(Play.Find("Fade"));
		play.Do("click Exam 1 Not Complete");
		Assert.Contains("Pass time: 00:30:00\n", play.screen);
		Assert.Contains("Time: No time record\n", play.screen);
		play.Do("click Start Game", "wait 9");
		Assert.Equal(new Vector3(0, 0, 200), Play.Find("Exam1(Clone)").transform.position);
		Assert.Equal(new Vector3(0, 0.5f, 200), Play.Find("Car1(Clone)").transform.position);

		// Driving the course straight after the start comes within the achievement time, so the
		// achievement is written to the prefs as Yes.
		DriveTheCourse(play);
		Assert.Contains("text GUI_GameCondition: Accivement Time\n", play.screen);
		Assert.Equal("Yes", PlayerPrefs.GetString("Player1Exam1AccivementStatus"));
		play.Do("wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		play.Do("click New Game", "click Driver's License");
		Assert.Contains("button    Exam 1 Complete\n", play.screen);
		Assert.Contains("Time: 00:0", play.screen);
	}

	[Fact]
	public void AnExamIsPassedWithinItsTimeFailedAfterItAndFailedByHittingACone()
	{
		var play = new Play();
		StartExam(play, 2);
		// After 28 seconds exam 2 is passed but without its achievement; after 35 seconds exam 3
		// is failed.
		play.Do("wait 28");
		DriveTheCourse(play);
		Assert.Contains("text GUI_GameCondition: You Pass Exam\n", play.screen);
		Assert.Equal("Complete", PlayerPrefs.GetString("Player1Exam2Status"));
		Assert.Equal("", PlayerPrefs.GetString("Player1Exam2AccivementStatus"));

		play.Do("wait 5");
		StartExam(play, 3);
		play.Do("wait 35");
		DriveTheCourse(play);
		Assert.Contains("text GUI_GameCondition: You Fail Exam\n", play.screen);
		Assert.NotEqual("Complete", PlayerPrefs.GetString("Player1Exam3Status"));

		play.Do("wait 5");
		StartExam(play, 4);
		// A cone hit with a relative speed of 5 fails the exam at once.
		play.Do("collide Cone2 PlayerCollider 5");
		Assert.Contains("text GUI_GameCondition: You Fail Exam\n", play.screen);
		play.Do("wait 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotEqual("Complete", PlayerPrefs.GetString("Player1Exam4Status"));
	}

	static void Race(Play play, bool playerWins)
	{
		play.Do("click Start Game", "wait 8");
		// The player wins with a full lap, made of the waypoints, both checkpoints and the
		// waypoints again; the AI car wins by crossing the waypoints twice, 5.1 seconds apart.
		if (playerWins) play.Do("trigger PlayerWaypoints PlayerCollider", "trigger Checkpoint1 PlayerCollider", "trigger Checkpoint2 PlayerCollider", "trigger PlayerWaypoints PlayerCollider");
		else play.Do("trigger PlayerWaypoints AICar(Clone)", "wait 5.1", "trigger PlayerWaypoints AICar(Clone)");
		play.Do("wait 5");
	}

	[Fact]
	public void AChampionshipWonOnItsLastRaceIsPaidAndCompleted()
	{
		var play = new Play();
		play.Do("click New Game", "click Championship", "click Normal Championship (Locked) $2000");
		Assert.Contains("button    Normal Championship (Locked) $2000\n", play.screen);
		play.Do("click Easy Championship $300", "click Car 1 (Locked) $500", "click Buy", "click Next");
		Assert.Contains("Next Track: Track 1 Normal 1\n", play.screen);

		Race(play, true);
		// Of the 1000 money, the 300 entry fee and the 500 car leave 200, and each race won adds 3
		// to the championship score.
		Assert.Equal(200, Play.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("Track"));
		Assert.Contains("Next Track: Track 2 Normal 1\n", play.screen);
		Assert.Contains("Your Championship Score 3\n", play.screen);
		Race(play, false);
		Assert.Contains("AI Championship Score 3\n", play.screen);
		Race(play, true);

		Assert.Contains("label     You won the championship\n", play.screen);
		Assert.Contains("label     You earned 1000\n", play.screen);
		// Winning the last race pays 1000, giving 200 + 1000 = 1200.
		Assert.Equal(1200, Play.Money);
		Assert.Equal("Complete", PlayerPrefs.GetString("Player1ChampionshipStatus"));
		play.Do("click Back");
		Assert.Equal(0, PlayerPrefs.GetInt("Player1ChampionshipScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("AIChampionshipScore"));
	}
}
