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
		Assert.Equal("  1 label     Bet Race\n  2 button    Player\n", play.screen.Substring(play.screen.IndexOf('\n') + 1));
		play.Do("click Player", "click Player1", "click Select");
		foreach (string button in new[] { "New Game", "New Multiplayer Game", "Player", "Achievements", "Options", "Credits", "Quit" })
			Assert.Contains("button    " + button + "\n", play.screen);
		Assert.Empty(Engine.errors);
	}
}
