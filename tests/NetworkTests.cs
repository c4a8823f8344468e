/*
 * Runs two host processes as server and client over a free loopback port. It checks a failed
 * connect, then the track choice, pause and continue carried between the two runs, and the race
 * result with its money on both sides.
 */
using Xunit;

public class NetworkTests
{
	[Fact]
	public void TwoRunsConnectPickATrackTogetherRaceAndTheFirstHomeWins()
	{
		int port = HostProcess.FreePort();
		using var server = new HostProcess(HostProcess.Profile("server"));
		using var client = new HostProcess(HostProcess.Profile("client"));
		server.Do("click New Multiplayer Game", "set 5 " + port);
		// The client first tries a second free port where nothing listens, so the connect fails.
		client.Do("click New Multiplayer Game", "set 5 " + HostProcess.FreePort(), "click Connect");
		Assert.Contains("Could not connect: ConnectionFailed", client.screen);

		server.Do("click Start Server");
		client.Do("set 5 " + port, "click Connect");
		Assert.True(server.WaitFor("button    Next", 2));
		// Only the server lets time pass: the client's copy answers the car request in its own frames.
		server.Do("wait 0.5", "click Next");
		Assert.True(client.WaitFor("button    Start Game", 2));
		client.Do("click Track 2 Normal $400");
		Assert.True(server.WaitFor("Track Selected: Track 2 Normal\n", 2));
		server.Do("click Start Game");
		Assert.True(server.WaitFor("text Race: 00:", 15));
		Assert.Contains("[Track2]", server.screen);
		Assert.True(client.WaitFor("text Race: 00:", 2));
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(client.Do("wait 0.1"), "texture   Speedo").Count);

		// Pausing on the server shows Paused on the client, and Continue pressed on the client
		// clears it on the server.
		server.Do("key escape");
		Assert.Contains("label     Paused", client.Do("wait 0.1"));
		client.Do("click Continue");
		Assert.DoesNotContain("Paused", server.Do("wait 0.1"));

		client.Do("trigger PlayerWaypoints PlayerCollider", "trigger Checkpoint1 PlayerCollider", "trigger Checkpoint2 PlayerCollider", "trigger PlayerWaypoints PlayerCollider");
		Assert.Contains("text GUI_GameCondition: You Win", client.screen);
		Assert.True(server.WaitFor("text GUI_GameCondition: Opponent Car Win", 2));
		// Both runs start with 1000, so the $400 shown on the chosen track gives the winner 1400
		// and the loser 600.
		Assert.True(client.WaitFor("Money 1400", 8));
		Assert.True(server.WaitFor("Money 600", 8));
		Assert.Contains("button    New Game\n", client.Do("click Back"));
		// After the client goes back, the server shows no connections left.
		Assert.True(server.WaitFor("Status: Server, connections: 0", 2));
	}
}
