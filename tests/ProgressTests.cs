using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void FirstRunGetsTheDefaults()
	{
		CreateSingletons();

		Assert.Equal(850, Data.Coins);
		Assert.Equal(4, Data.Nitros);
		Assert.Equal(new[] { 1, 1, 0, 0 }, Data.PartsOwned[SCR_partData.CATEGORY_TIRE]);
		Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Data.PartsOwned[SCR_partData.CATEGORY_CHARACTER]);
		// An unset best time is float.MaxValue, so any real time beats it.
		Assert.Equal(float.MaxValue, Data.BestTimes[0][0]);
	}

	[Fact]
	public void SaveWritesBase64JsonAndKeepsThePreviousFile()
	{
		CreateSingletons();
		Saver.Save();
		Data.Coins = 1234;
		// The second save moves the first file to the backup, which therefore still holds the
		// default 850 coins.
		Saver.Save();

		string current = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Path.Combine(dataPath, "GD.bake"))));
		string backup = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Path.Combine(dataPath, "GD.bakeBACKUP"))));
		Assert.Contains("\"PROPERTY_COINS\":1234", current);
		Assert.Contains("\"PROPERTY_COINS\":850", backup);
	}

	[Fact]
	public void LoadRestoresEveryField()
	{
		CreateSingletons();
		Data.Coins = 99;
		Data.Nitros = 7;
		Data.CoinsMultiplier = 2;
		Data.TutorialStep = 3;
		Data.PartsOwned[SCR_partData.CATEGORY_KART][2] = 1;
		Data.PartsLevels[SCR_partData.CATEGORY_TIRE][1] = 4;
		Data.BestTimes[1][0] = 61.25f;
		Data.BestLapTimes[2][1] = 20.5f;
		Data.ChosenCharacterId = 2;
		Data.ChosenVehicleId = 3;
		Data.ChosenCourseId = 1;
		Data.CoinPurchasesCount = 5;
		string saved = Data.SerializeToJSON();
		Saver.Save();

		Engine.Reset();
		CreateSingletons();
		Assert.True(Saver.Load());
		// One step lets the loaded objects start, and the check below confirms no second
		// MKGameData was made.
		Player.Run(Engine.Step);

		Assert.Equal(saved, Data.SerializeToJSON());
		Assert.Single(Engine.Objects, o => o.GetComponent<MKGameData>() != null);
		Assert.Equal(61.25f, Data.BestTimes[1][0]);
		Assert.Equal(float.MaxValue, Data.BestTimes[0][0]);
	}

	[Fact]
	public void AnInvalidFileIsReportedAndTheBackupIsLoadedInItsPlace()
	{
		CreateSingletons();
		string file = Path.Combine(dataPath, "GD.bake");
		Data.Coins = 2345;
		Saver.Save();
		// Saving twice puts 2345 in the backup as well.
		Saver.Save();
		string good = File.ReadAllText(file);
		Data.Coins = 321;
		File.WriteAllText(file, "not base64 at all!");
		Exception reported = null;
		Saver.OnErrorWhileLoading += e => reported = e;

		Assert.True(Saver.Load());
		Assert.NotNull(reported);
		Assert.Equal(2345, Data.Coins);
		// The backup's content is written back over the broken file.
		Assert.Equal(good, File.ReadAllText(file));

		// A backup that cannot be read either leaves the data.
		File.WriteAllText(file + "BACKUP", "not base64 at all!");
		File.WriteAllText(file, "not base64 at all!");
		Data.Coins = 321;
		Assert.False(Saver.Load());
		Assert.Equal(321, Data.Coins);
	}
}
