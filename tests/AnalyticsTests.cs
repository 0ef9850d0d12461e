/*
 * Checks that tracked events are written as colon-joined lines to GA.log in the test's data
 * folder. It also checks that coin purchases carry a FirstPurchase number for the first five while
 * the purchase count is saved.
 */
using System.IO;
using System.Linq;
using Xunit;

public class AnalyticsTests : GameTest
{
	[Fact]
	public void ARaceEventReachesTheAnalyticsFile()
	{
		MKEvent.TrackEvent(MKEvent.Race.Lap(2).FinishPlace(1));

		Assert.Equal("Race:Lap#2:FinishPlace:1", AnalyticsLog.Trim());
	}

	[Fact]
	public void CoinPurchasesNumberTheFirstFiveAndSave()
	{
		CreateSingletons();
		for (int i = 0; i < 6; i++)
		{
			MKEvent.TrackEvent(MKEvent.Store.CoinsPurchase("pack"));
		}

		string[] lines = AnalyticsLog.Trim().Split('\n');
		Assert.Equal("Store:CoinsPurchase:FirstPurchase1:pack", lines[0]);
		Assert.Equal("Store:CoinsPurchase:FirstPurchase5:pack", lines[4]);
		Assert.Equal("Store:CoinsPurchase:pack", lines[5]);
		Assert.True(File.Exists(Path.Combine(dataPath, "GD.bake")));
		// The load succeeding shows the count reached the save file and was not only held in
		// memory.
		Assert.True(Saver.Load());
		Assert.Equal(6, Data.CoinPurchasesCount);
	}
}
