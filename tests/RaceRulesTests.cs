using Xunit;

public class RaceRulesTests : GameTest
{
	[Fact]
	public void GetStatsIsClampedToOneToHundred()
	{
		SCR_partData.Initiate();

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

		Assert.True(SCR_main.CheckBestTime(0, 70f, true));
		Assert.True(SCR_main.CheckBestTime(0, 60f, true));
		Assert.False(SCR_main.CheckBestTime(0, 80f, true));
		Assert.True(SCR_main.CheckBestTime(0, 60f, false));
		Assert.False(SCR_main.CheckBestTime(0, 65f, true));

		Assert.Equal(new[] { 60f, 65f, 70f }, Data.BestTimes[1]);
		Assert.Equal(float.MaxValue, Data.BestLapTimes[1][0]);
		Assert.True(SCR_main.CheckBestTime(1, 20f, false));
		Assert.Equal(float.MaxValue, Data.BestLapTimes[1][0]);

		Data.BestTimes[1][0] = 1f;
		Assert.True(Saver.Load());
		Assert.Equal(60f, Data.BestTimes[1][0]);
	}
}
