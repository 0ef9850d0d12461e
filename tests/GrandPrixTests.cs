/*
 * Plays a Grand Prix from the menu and moves the player's kart node by node so it wins each of the
 * three races. It then checks the standings, the grid order, the cup's coin payout, and that Retry
 * in the middle of a cup starts it over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GrandPrixTests : RaceTest
{
	static void StartGrandPrix()
	{
		Start(3);
		Tap("Single Player");
		Tap("Grand Prix");
		Tap("Select and Go");
		Player.Run(1);
		Tap("Go!");
		Player.Run(3);
		RunUntilGo();
	}

	// The player's kart over the start line and round its three laps ahead of the others, then the
	// results and standings.
	static void WinRace()
	{
		Bring(Kart, 0);
		// Each loop is one lap: out to the last path node, then over the line at node 0. The Bring
		// before the loop takes the kart off the grid and over the line.
		for (int lap = 0; lap < 3; lap++)
		{
			Bring(Kart, SCR_stage.path.Length - 1);
			Bring(Kart, 0);
		}
		RunUntil(() => Options.Contains("Continue"), 90);
		Tap("Continue");
		Player.Run(1);
	}

	[Fact]
	public void AGrandPrixRunsItsThreeCoursesThenTheCeremonyPaysForTheCup()
	{
		StartGrandPrix();
		Assert.Equal(SCR_courseData.COURSE_GRASSY, SCR_main.track);
		// Before the first race the player, at index 0, stands last of six; after each win the
		// player stands at 0.
		Assert.Equal(new[] { 5, 4, 3, 2, 1, 0 }, SCR_main.gpPlace);
		for (int race = 0; race < 3; race++)
		{
			WinRace();
			Assert.Contains("Grand Prix Standings", Player.Texts());
			// Ten points a win, so the player has 10, 20 and 30 after the three races.
			Assert.Equal(10 * (race + 1), SCR_main.gpPoints[0]);
			// Each standing's points are the sum of its places' awards, best first.
			Assert.Equal(SCR_main.gpPoints.Sum(), (race + 1) * SCR_main.gpPointAward.Sum());
			Assert.Equal(0, SCR_main.gpPlace[0]);
			Tap("Continue");
			Player.Run(3);
			if (race < 2)
			{
				RunUntilGo();
				Assert.Equal(race + 1, SCR_main.track);
				// The leader of the standings starts from the front.
				Vector3 pole = GameObject.FindWithTag("GameController").GetComponent<SCR_courseSetup>().startPoint[0];
				Assert.True(Vector3.Distance(pole, Kart.transform.position) < 3);
			}
		}

		Assert.Equal("award ceremony", Application.loadedLevelName);
		int coins = Data.Coins;
		RunUntil(() => Options.Contains("tick"), 20);
		Assert.Contains("1st Place!", Player.Texts());
		Assert.Contains(Engine.Objects, o => o.GetComponent<SCR_cup>() != null);
		// The cup pays 100 coins, and the reload below confirms they were saved.
		Assert.Equal(coins + 100, Data.Coins);
		Saver.Load();
		Assert.Equal(coins + 100, Data.Coins);

		Tap("tick");
		Player.Run(2);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RetryDuringAGrandPrixStartsTheCupAgain()
	{
		StartGrandPrix();
		WinRace();
		Tap("Continue");
		Player.Run(3);
		RunUntilGo();
		Assert.Equal(SCR_courseData.COURSE_FOOD, SCR_main.track);

		Tap("pause");
		Tap("Retry");
		Player.Run(3);
		RunUntilGo();

		Assert.Equal(SCR_courseData.COURSE_GRASSY, SCR_main.track);
		Assert.Equal(0, SCR_main.gpRace);
		Assert.All(SCR_main.gpPoints, p => Assert.Equal(0, p));
	}
}
