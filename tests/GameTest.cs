using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine with its own data folder.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
	}

	// The tagged singletons, as the start creates them.
	protected static void CreateSingletons()
	{
		GameObject data = new GameObject("MKGameData");
		data.tag = "MKGameData";
		data.AddComponent<MKGameData>();
		GameObject saver = new GameObject("MKGameDataSaver");
		saver.tag = "MKGameDataSaver";
		saver.AddComponent<MKGameDataSaver>();
	}

	protected static MKGameData Data { get { return MKTaggedSingleton<MKGameData>.Instance; } }
	protected static MKGameDataSaver Saver { get { return MKTaggedSingleton<MKGameDataSaver>.Instance; } }

	protected string AnalyticsLog { get { string f = Path.Combine(dataPath, "GA.log"); return File.Exists(f) ? File.ReadAllText(f) : string.Empty; } }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
