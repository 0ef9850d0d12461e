/*
 * Checks rules that sit under the screens: stat clamping, the best-time table, lap counting and
 * placing, and falling off the road. The race checks stop a rival and move it node by node with
 * Bring, so laps and places can be read at set points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceRulesTests : RaceTest
{
	[Fact]
	public void GetStatsIsClampedToOneToHundred()
	{
		SCR_partData.Initiate();

		// Even all-zero parts give stats of at least 1, and the strong set is cut down to 100.
		int[] low = SCR_main.GetStats(0, 0, 0, new[] { 0, 0, 0 });
		int[] high = SCR_main.GetStats(1, 2, 3, new[] { 50, 50, 50 });

		Assert.All(low, s => Assert.InRange(s, 1, 100));
		Assert.Contains(100, high);
		Assert.All(high, s => Assert.InRange(s, 1, 100));
	}

	[Fact]
	public void CheckBestTimeKeepsTheThreeBestAndSavesOnlyWhenAsked()
	{
		CreateSingletons();
		SCR_main.track = 1;

		// A time at or under the best gives true and a slower time gives false, though a slower
		// time may still enter the top three; an unsaved call leaves the table as it is. Traced:
		// 70 gives [70]. 60 gives [60, 70]. 80 gives [60, 70, 80] and false. An unsaved 60 gives
		// true and changes nothing. 65 gives [60, 65, 70] and false, pushing 80 out.
		Assert.True(SCR_main.CheckBestTime(0, 70f, true));
		Assert.True(SCR_main.CheckBestTime(0, 60f, true));
		Assert.False(SCR_main.CheckBestTime(0, 80f, true));
		Assert.True(SCR_main.CheckBestTime(0, 60f, false));
		Assert.False(SCR_main.CheckBestTime(0, 65f, true));

		Assert.Equal(new[] { 60f, 65f, 70f }, Data.BestTimes[1]);
		Assert.Equal(float.MaxValue, Data.BestLapTimes[1][0]);
		// Index 1 is the lap table: an unsaved 20 still reports a record, but the empty slots stay
		// float.MaxValue.
		Assert.True(SCR_main.CheckBestTime(1, 20f, false));
		Assert.Equal(float.MaxValue, Data.BestLapTimes[1][0]);

		Data.BestTimes[1][0] = 1f;
		Assert.True(Saver.Load());
		Assert.Equal(60f, Data.BestTimes[1][0]);
	}

	[Fact]
	public void LapsCountAtTheStartLineAndPlacesFollowProgressWithFinishersFirst()
	{
		Start(3);
		StartRace("VS Race");
		RunUntilGo();
		SCR_vehicle rival = Rivals.Last();
		rival.controlOn = 0;

		// Off the grid over the start line it is still on its first lap, placed behind the karts
		// further on.
		Bring(rival, 0);
		Player.Run(0.2f);
		Assert.Equal(1, rival.pathfinder.lap);
		// Places count from 0: the rival's place is the number of karts further on.
		Assert.Equal(SCR_stage.vehicleStatic.Count(v => v.pathfinder.progress > rival.pathfinder.progress), rival.place);

		Bring(rival, SCR_stage.path.Length - 1);
		Assert.Equal(1, rival.pathfinder.lap);
		Bring(rival, 0);
		Player.Run(0.2f);
		Assert.Equal(2, rival.pathfinder.lap);
		Assert.Equal(0, rival.place);
		Assert.Equal(1, Kart.place);

		for (int lap = 0; lap < 2; lap++)
		{
			Bring(rival, SCR_stage.path.Length - 1);
			Bring(rival, 0);
		}
		// Past the line after the third lap it has finished, and stays first.
		Assert.InRange(rival.finishTime, Stage.timer - 0.1f, Stage.timer);
		Bring(rival, 5);
		Player.Run(0.2f);
		Assert.Equal(3, rival.pathfinder.lap);
		Assert.Equal(0, rival.place);
	}

	[Fact]
	public void AKartThatLeavesTheRoadFallsInAndComesBackAtItsCheckpoint()
	{
		Start(3);
		StartRace("VS Race");
		RunUntilGo();
		Player.Run(1);

		Player.Hold(Arrow(0));
		RunUntil(() => !Kart.grounded, 3);
		Player.Release();
		int check = SCR_stage.pathCheckPoint[Kart.pathfinder.path[0]];
		RunUntil(() => Kart.falling, 2);
		Assert.True(Kart.transform.position.y < SCR_stage.fallLevel);
		Assert.Contains(Engine.Objects, o => o.name == "OBJ_splash(Clone)");
		Assert.Equal(0, Kart.controlOn);

		RunUntil(() => !Kart.falling, 2);
		Vector3 at = SCR_stage.path[check].position;
		// The kart is back at the checkpoint node in x and z, with its progress set to the path
		// length up to that node.
		Assert.Equal(new Vector2(at.x, at.z), new Vector2(Kart.transform.position.x, Kart.transform.position.z));
		Assert.Equal(SCR_stage.pathDist.Take(check).Sum(), Kart.pathfinder.progress, 2);
		RunUntil(() => Kart.controlOn == 2, 2);
		Assert.True(Kart.grounded);
		Drive(() => false, 1);
		Assert.True(Kart.pathfinder.progress > SCR_stage.pathDist.Take(check).Sum() + 10);
	}
}
