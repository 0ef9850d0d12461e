/*
 * Checks the way into a race: the first run's welcome screen, a later run loading its save and
 * preferences, and choosing a versus race down to the course. It also checks the kart arrows, the
 * time trial's best times and buying a locked character. Some tests write a save first and reset
 * the engine, so the boot reads that save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceStartTests : GameTest
{
	[Fact]
	public void AFirstRunOpensTheFirstPlayScreenAndItsGoLoadsTheRace()
	{
		Start(0);
		Assert.Contains("Welcome! Let's start with a race.", Player.Texts());
		Assert.Equal(new[] { "Go!" }, Options);

		Tap("Go!");
		Player.Run(2);

		Assert.DoesNotContain("Welcome! Let's start with a race.", Player.Texts());
		Assert.Equal("stage", Application.loadedLevelName);
	}

	[Fact]
	public void ALaterRunLoadsTheSavedProgressAndPreferences()
	{
		Start(3);
		Data.Coins = 1234;
		Saver.Save();
		Tap("Options");
		Tap("Controls");
		Tap("Touch");

		Restart();
		Player.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
		Player.Run(3);

		Assert.Contains("coin: 1234", Options);
		// The Touch label switched control to tilt, and that setting outlived the restart without
		// an explicit save.
		Assert.Equal(SCR_input.CONTROL_TILT, SCR_input.controlType);
	}

	[Fact]
	public void AVersusRaceIsChosenUpToTheCourseAndGoesToTheStage()
	{
		Start(3);
		Tap("Single Player");
		Tap("VS Race");
		Tap("troll");
		Tap("Select and Go");
		Player.Run(1);
		Assert.Equal("Select Kart", Player.Texts()[0]);
		// Five stat bars are shown, and with a single kart there are no part arrows.
		Assert.Equal(5, Player.Screen().Split('\n').Count(l => l.StartsWith("bar ")));
		Assert.DoesNotContain(Options, o => o.StartsWith("partArrow"));
		Tap("Go!");
		Player.Run(1);

		Assert.Contains("Grassy Hills", Player.Texts());
		// The chosen course sits between its neighbours, and the row wraps: Outer Space comes
		// before the first course.
		Assert.Equal(new[] { "Back", "coin: 850", "menuArrow <", "Outer Space", "Grassy Hills", "Food Land", "menuArrow >", "rocketButton: 4" }, Options);
		Player.Swipe(-1, 0);
		Player.Run(1);
		Assert.Contains("Food Land", Player.Texts());
		// No label is exactly menuArrow, so the first label starting with it, the left arrow, is
		// tapped and the row moves back.
		Tap("menuArrow");
		Assert.Contains("Grassy Hills", Player.Texts());

		Tap("Grassy Hills");
		Player.Run(2);
		Assert.Equal("stage", Application.loadedLevelName);
		Assert.Equal(SCR_partData.CHA_TROLL, SCR_main.pCharacter[0]);
		Assert.Equal(0, SCR_main.track);
	}

	[Fact]
	public void KartArrowsShowOnlyWithMoreThanOneKart()
	{
		CreateSingletons();
		// Owning kart 2 as well as the first kart makes both arrows show.
		Data.PartsOwned[SCR_partData.CATEGORY_KART][2] = 1;
		Saver.Save();
		Engine.Reset();
		Start(3);
		Tap("Single Player");
		Tap("VS Race");
		Tap("Select and Go");
		Player.Run(1);

		Assert.Equal(2, Options.Count(o => o.StartsWith("partArrow")));
	}

	[Fact]
	public void TheTimeTrialCourseScreenShowsTheBestTimes()
	{
		CreateSingletons();
		// A first argument of 0 fills the race time table and 1 fills the lap table; 61.5 seconds
		// shows as 1:01.50.
		SCR_main.CheckBestTime(0, 61.5f, true);
		SCR_main.CheckBestTime(1, 20.25f, true);
		Engine.Reset();
		Start(3);
		Tap("Single Player");
		Tap("Time Trial");
		Tap("Select and Go");
		Player.Run(1);
		Tap("Go!");
		Player.Run(1);

		// Each course by its name, the chosen one marked; the best times in their own column.
		Assert.Equal(new[] { "Back", "coin: 850", "Grassy Hills (chosen)", "Food Land", "Outer Space", "rocketButton: 4", "Go!" }, Options);
		Assert.Equal(new[] { "Time Trial", "Best time", "1.   1:01.50", "2.   --------", "3.   --------", "Best lap time", "1.   0:20.25", "2.   --------", "3.   --------" }, Player.Texts());
		Tap("Food Land");
		Assert.Contains("Food Land (chosen)", Options);
		// Food Land has no times, so its first slot shows dashes.
		Assert.Contains("1.   --------", Player.Texts());
	}

	[Fact]
	public void ALockedCharacterIsRefusedWithoutCoinsAndBoughtWithThem()
	{
		Start(3);
		// A store product shown before, at the same place in its list, is not shown for the character.
		Tap("coin");
		Tap("12,000 Coins");
		Tap("cross");
		Tap("Back");
		Tap("Single Player");
		Tap("VS Race");
		Tap("businessCat");
		Assert.Contains("1200", Player.Texts());
		Tap("Buy");
		Assert.Contains("Business Cat", Player.Texts());
		Assert.Contains("More Coins", Options);
		// Without 1200 coins, the buy offers More Coins and the character stays unowned.
		Assert.Equal(0, Data.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_BUSINESSCAT]);

		Data.Coins = 2000;
		Tap("cross");
		Player.Run(1);
		Tap("businessCat");
		Tap("Buy");
		Tap("tick");
		Player.Run(2);

		// 2000 coins less the 1200 price leaves 800.
		Assert.Equal(800, Data.Coins);
		Assert.Equal(1, Data.PartsOwned[SCR_partData.CATEGORY_CHARACTER][SCR_partData.CHA_BUSINESSCAT]);
		Assert.Contains("Select and Go", Options);
	}
}
