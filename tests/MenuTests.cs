/*
 * Walks the title and the menus by tapping labels, and checks what they show. It covers the title
 * leading into the menu, the single-player list, the difficulty cycle, options kept over a
 * restart, the rating prompt and the menu tutorial messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheTitleLeadsThroughTheFadeToTheMenu()
	{
		Player.Boot();
		Player.Run(2);
		Assert.Contains("Tap screen to start", Player.Texts());
		Assert.Equal("title", Application.loadedLevelName);

		Player.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
		Player.Run(3);

		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void SinglePlayerListsTheRacesAndCyclesTheDifficulty()
	{
		Start(3);
		Assert.Contains("Multiplayer (locked)", Options);
		Assert.Contains("Coming soon", Player.Texts());

		Tap("Single Player");
		Assert.Contains("Grand Prix", Options);
		Assert.Contains("VS Race", Options);
		Assert.Contains("Time Trial", Options);

		// Each tap moves the difficulty on by one, from Easy to Normal to Hard and back to Easy,
		// so three taps end where they began.
		Tap("Easy");
		Tap("Normal");
		Tap("Hard");
		Assert.Contains("Easy", Options);
		Assert.Equal(SCR_main.DIFFICULTY_EASY, SCR_main.difficulty);

		Tap("Back");
		Assert.Contains("My Kart", Options);
	}

	[Fact]
	public void OptionChangesAreKeptAcrossARestart()
	{
		Start(3);
		Tap("Options");
		Tap("Controls");
		// Touch becomes Tilt and Medium becomes High, as the checks after the restart expect.
		Tap("Touch");
		Tap("Medium");
		Tap("Back");
		Tap("Sound");
		Tap("Effects: On");
		Tap("Music: On");
		Assert.Contains("Effects: Off", Options);
		Assert.Contains("Music: Off", Options);

		// The restart puts the statics back, so the settings seen after it come from what the game
		// saved.
		Restart();
		Player.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
		Player.Run(3);
		Tap("Options");
		Tap("Controls");
		Assert.Contains("Tilt", Options);
		Assert.Contains("High", Options);
		Tap("Back");
		Tap("Sound");
		Assert.Contains("Effects: Off", Options);
		Assert.Contains("Music: Off", Options);
	}

	[Fact]
	public void RateAppAsksForTheRatingPrompt()
	{
		Start(3);
		int asked = UniRate.Instance.PromptsRequested;
		Tap("Options");

		Tap("Rate this game");

		Assert.Equal(asked + 1, UniRate.Instance.PromptsRequested);
	}

	[Fact]
	public void TheMenuTutorialMessagesShowAndClose()
	{
		Start(1);
		Tap("Well done!");
		Tap("Then pick a race");

		Assert.DoesNotContain(Options, o => o.StartsWith("Then pick a race"));
		Assert.Contains("Tutorial:MenuPart2", AnalyticsLog);
	}
}
