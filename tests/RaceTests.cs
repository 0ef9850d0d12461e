/*
 * Plays whole races through the screen as a player would, steering with the base class's Drive. It
 * checks what the HUD, the save data and the analytics log show for a VS race from countdown to
 * results, pause with retry and quit, and pickups on the course. It also covers a lone time trial
 * and its records, the two tutorial races and a tilt-steered race. The checks read labels from
 * Player.Texts and Options, so their wording ties the tests to the game's text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : RaceTest
{
	[Fact]
	public void AVersusRaceGoesFromTheCountdownRoundThreeLapsToTheResults()
	{
		Start(3);
		StartRace("VS Race");
		Player.Run(3);
		Assert.Contains("Lap 1/3", Player.Texts());
		Assert.Contains(Engine.Objects, o => o.name == "OBJ_countDown(Clone)");
		// Three seconds in, the countdown is still running, so the kart has no control yet.
		Assert.Equal(0, Kart.controlOn);

		RunUntilGo();
		// Once the race is on, the options are pause, the two steering arrows and the rocket
		// button with its 4 nitros.
		Assert.Equal(new[] { "pause", "steeringArrow <", "steeringArrow >", "rocketButton: 4" }, Options);
		Player.Hold(Arrow(1));
		Player.Run(0.3f);
		Player.Release();
		// Holding the right arrow, index 1, for 0.3 s turns the kart by 5 to 90 degrees.
		Assert.InRange(Kart.rotX, 5, 90);
		Assert.Contains(Player.Texts(), t => t.StartsWith("0:00."));

		Drive(() => Player.Texts().Contains("Lap 2/3"), 30);
		Player.Run(0.2f);
		// The place shown is the kart's rank by progress, and its marker is as far through the race.
		int ahead = SCR_stage.vehicleStatic.Count(v => v.pathfinder.progress > Kart.pathfinder.progress);
		// Places count from 0: with two karts further on, ahead is 2 and the HUD shows "3"
		// followed by placeStr[2].
		Assert.Contains((ahead + 1) + SCR_gui.placeStr[ahead], Player.Texts());
		string progress = ScreenLines.Single(l => l.StartsWith("progress "));
		// One entry per kart, six in all.
		Assert.Equal(6, progress.Split(',').Length);
		// For example, a progress of 150 on a track length of 600 reads "you 25%".
		Assert.Contains("you " + Mathf.RoundToInt(100 * Kart.pathfinder.progress / SCR_stage.trackLength) + "%", progress);

		Drive(() => Player.Texts().Contains("Lap 3/3"), 30);
		Assert.Contains("Final Lap!", Player.Texts());
		Drive(() => Player.Texts().Contains("Results"), 40);
		Assert.Contains("1st 2nd 3rd 4th 5th 6th", Player.Texts());
		Assert.All(SCR_stage.vehicleStatic, v => Assert.True(v.finishTime > 0));

		Player.Run(1);
		Tap("Continue");
		Player.Run(2);
		Assert.Equal("award ceremony", Application.loadedLevelName);
	}

	[Fact]
	public void ThePauseMenuStopsTheRaceAndRetriesOrQuits()
	{
		Start(3);
		StartRace("VS Race");
		RunUntilGo();
		Player.Run(1);

		Tap("pause");
		string time = Player.Texts().First(t => t.StartsWith("0:0"));
		Player.Run(1);
		Assert.Contains(time, Player.Texts());
		Assert.Contains("Retry", Options);
		Tap("pause");
		// Once the race runs again, the exact clock text seen while paused is gone.
		Assert.DoesNotContain(time, Player.Texts());
		Assert.DoesNotContain("Retry", Options);

		Tap("pause");
		Tap("Retry");
		Player.Run(2);
		Assert.Equal(0f, Stage.timer);
		RunUntilGo();
		Tap("pause");
		Tap("Quit");
		Player.Run(2);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("Grassy Hills", Player.Texts());
	}

	[Fact]
	public void OnTheCourseTheKartTakesPadsCoinsAnItemAndANitro()
	{
		Start(3);
		// With the multiplier at 2, the first coin below adds 2.
		MKPlayer.Instance.ActivateCoinsMultiplier(2);
		int coins = Data.Coins;
		StartRace("VS Race");
		RunUntilGo();

		// From the pole, straight down the start straight: the boost pad, the coins, the item boxes.
		Drive(() => Kart.boostType >= 0, 3);
		// A pad boost is type 2; the rocket further on is type 3.
		Assert.Equal(2, Kart.boostType);
		Drive(() => Data.Coins > coins, 3);
		Assert.Equal(coins + 2, Data.Coins);
		Assert.Contains((coins + 2).ToString(), Player.Texts());
		Drive(() => Kart.itemHandler.itemType >= 0, 3);
		Player.Run(0.5f);
		Assert.True(Option("item_").isActive);

		// Drives on until the kart is past x = 0 and more than 1 up, where the next line expects
		// it to be off the ground.
		Drive(() => Kart.transform.position.x > 0 && Kart.transform.position.y > 1, 12);
		Assert.False(Kart.grounded);
		Drive(() => Kart.grounded, 3);

		Tap("rocketButton: 4");
		// The rocket uses one of the four nitros, and the button then shows 3, locked.
		Assert.Equal(3, Data.Nitros);
		Assert.Equal(3, Kart.boostType);
		Assert.Contains("rocketButton_off: 3 (locked)", Options);

		// A second pad while the first pad's boost fades out boosts again.
		RunUntil(() => Kart.controlOn == 2 && Kart.grounded && Kart.boostType == -1, 10);
		Vector3 pad = GameObject.FindWithTag("BoostPad").transform.position;
		Move(Kart, pad);
		RunUntil(() => Kart.boostType == 2, 1);
		// Waits until the first boost's second speed entry has dropped to 0; a second pass over
		// the pad then sets it back to 1 within two steps.
		RunUntil(() => Kart.boostSpeed[1] == 0, 2);
		Move(Kart, pad);
		Player.Run(Engine.Step * 2);
		Assert.Equal(1, Kart.boostSpeed[1]);
	}

	[Fact]
	public void ATimeTrialIsRunAloneAndKeepsItsBestTimes()
	{
		Start(3);
		StartRace("Time Trial");
		Assert.Single(SCR_stage.vehicleStatic);
		RunUntilGo();

		Drive(() => Player.Texts().Contains("Lap 2/3"), 30);
		Player.Run(0.2f);
		// The race's clock, and the first lap's time under it.
		Assert.Equal(2, Player.Texts().Count(t => t.StartsWith("0:")));
		Drive(() => Player.Texts().Contains("Time Trial Results"), 60);
		float time = Stage.timer;
		// On a first run, the best time is set to the race's own time.
		Assert.Equal(time, Data.BestTimes[0][0]);
		Assert.Contains("New record!", Player.Texts());
		Assert.Contains(SCR_gui.GetTimeStr(0, time), Player.Texts());
		// The three lap times make up the race's time.
		float[] laps = Player.Texts().Where(t => t.Length == 10 && t[1] == '.').Select(t => float.Parse(t.Substring(3, 1)) * 60 + float.Parse(t.Substring(5), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.Equal(3, laps.Length);
		Assert.Equal(time, laps.Sum(), 1);
		Assert.Equal(laps.Min(), Data.BestLapTimes[0][0], 1);

		Player.Run(1);
		Tap("Continue");
		Player.Run(3);
		// The course screen lists the new race record and the new lap record first.
		Assert.Contains("1.   " + SCR_gui.GetTimeStr(0, time), Player.Texts());
		Assert.Contains("1.   " + SCR_gui.GetTimeStr(0, Data.BestLapTimes[0][0]), Player.Texts());
		Assert.True(Saver.Load());
		Assert.Equal(time, Data.BestTimes[0][0]);
	}

	[Fact]
	public void TheFirstRaceShowsTheTutorialAsItHappens()
	{
		Start(0);
		Tap("Go!");
		Player.Run(2);
		RunUntilGo();

		// The tutorial stops time while a message is up.
		RunUntil(() => Time.timeScale == 0, 3);
		Assert.Contains("Hold the arrows to steer your kart.", Player.Texts());
		Message("Hold the arrows to steer your kart.");
		Message("Let go to drive straight ahead.");
		Assert.Equal(1f, Time.timeScale);
		Drive(() => Time.timeScale == 0, 5);
		// The 850 starting coins plus the first coin picked up.
		Assert.Equal(851, Data.Coins);
		Message("Collect coins on the track to spend in the shop.");
		Drive(() => Time.timeScale == 0, 5);
		Assert.NotEqual(-1, Kart.itemHandler.itemType);
		Message("Drive through an item box to pick up an item, then tap its button to use it.");
		// The step is still 0 during the race and reaches 1 only at the finish.
		Assert.Equal(0, Data.TutorialStep);

		// On to the finish, any other message (a fall, a hit) tapped away as it comes.
		for (int i = 0; i < 5 && !Player.Texts().Contains("Results"); i++)
		{
			Drive(() => Time.timeScale == 0 || Player.Texts().Contains("Results"), 90);
			// Waits up to a second for time to run again or for a message icon to show; only a
			// stop with a message is tapped through.
			RunUntil(() => Time.timeScale > 0 || Player.Options().Any(o => o.isMessage), 1);
			if (Time.timeScale == 0) Message(Player.Label(Player.Options().First(o => o.isMessage)));
		}
		Player.Run(0.5f);
		Assert.Equal(1, Data.TutorialStep);
		string log = AnalyticsLog;
		Assert.Contains("Tutorial:FirstPlayFirstControl", log);
		Assert.Contains("Tutorial:FirstCoin", log);
		// The step and the easy level are saved as the race ends, whatever the place.
		Data.TutorialStep = 0;
		Assert.True(Saver.Load());
		Assert.Equal(1, Data.TutorialStep);
		Assert.Equal(SCR_main.DIFFICULTY_EASY, PlayerPrefs.GetInt("CONST_PREF_DIFFICULTY"));

		// The second race, in the same run, teaches the rocket boost and none of the tips already shown.
		Tap("Continue");
		Player.Run(3);
		Tap("tick");
		Player.Run(2);
		Message("Well done! Spend your coins on new parts in My Kart.");
		Message("Then pick a race and go!");
		StartRace("VS Race");
		RunUntilGo();
		RunUntil(() => Time.timeScale == 0, 3);
		Message("Tap the rocket button for a rocket boost.");
		Message("You can buy more rockets in the shop.");
		Drive(() => Time.timeScale == 0 || Kart.itemHandler.itemType >= 0, 10);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(-1, Kart.itemHandler.itemType);
		// The second race did not show the coin tip again, so FirstCoin appears in the log once.
		Assert.Single(AnalyticsLog.Split('\n'), l => l == "Tutorial:FirstCoin");
	}

	[Fact]
	public void TheSecondRaceTeachesTheRocketBoostAndFinishesTheTutorial()
	{
		Start(1);
		Message("Well done! Spend your coins on new parts in My Kart.");
		Message("Then pick a race and go!");
		StartRace("VS Race");
		// Starting the race moves the step from 1 to 2; the rocket messages then save 3.
		Assert.Equal(2, Data.TutorialStep);
		RunUntilGo();

		RunUntil(() => Time.timeScale == 0, 3);
		Assert.Contains("Tap the rocket button for a rocket boost.", Player.Texts());
		Message("Tap the rocket button for a rocket boost.");
		Message("You can buy more rockets in the shop.");
		Assert.Equal(1f, Time.timeScale);
		// Cleared in memory, so the load proves that 3 was saved.
		Data.TutorialStep = 0;
		Assert.True(Saver.Load());
		Assert.Equal(3, Data.TutorialStep);
	}

	[Fact]
	public void ATiltedRaceReportsItsAnalytics()
	{
		Start(3);
		Tap("Options");
		Tap("Controls");
		Tap("Touch");
		Tap("Back");
		Tap("Back");
		StartRace("VS Race");
		RunUntilGo();

		// A tilt of 0.1 to the right steers like the held right arrow above.
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Player.Run(0.3f);
		Assert.InRange(Kart.rotX, 5, 90);
		Drive(() => Player.Texts().Contains("Results"), 90);
		Player.Run(0.5f);

		string[] log = AnalyticsLog.Split('\n');
		Assert.Contains("Race:Versus:Started", log);
		// Names are logged as their text keys, not as the words shown on screen.
		Assert.Contains("Race:CharacterSelected:GENERAL_CHARACTER_NAME_RAPTORJESUS", log);
		Assert.Contains("Race:VehicleSelected:Standard", log);
		Assert.Contains("Race:TrackSelected:GENERAL_COURSE_GRASSY", log);
		Assert.Contains("Race:ControlType:SETTINGS_CONTROL_TILT", log);
		Assert.Contains("Race:TiltSensitivity:SETTINGS_CONTROL_SENSITIVITY_MEDIUM", log);
		// Kart.place counts from 0, so a win logs FinishPlace:0.
		Assert.Contains("Race:FinishPlace:" + Kart.place, log);
		Assert.Contains("Race:Versus:Finished", log);
	}
}
