using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		ResetSettings();
	}

	// The settings as a new process starts with them.
	static void ResetSettings()
	{
		SCR_soundControl.fxOn = 1;
		SCR_soundControl.musOn = 1;
		SCR_input.controlType = SCR_input.CONTROL_TOUCH;
		SCR_main.difficulty = SCR_main.DIFFICULTY_EASY;
		SCR_main.track = 0;
	}

	// The tagged singletons, as the start creates them.
	protected static void CreateSingletons() { Player.CreateSingletons(); }

	// The game from its start, past the title.
	protected static void Start(int tutorialStep)
	{
		if (tutorialStep > 0)
		{
			CreateSingletons();
			Data.TutorialStep = tutorialStep;
			Saver.Save();
			Engine.Reset();
		}
		Player.Boot();
		Player.Run(2);
		Player.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
		Player.Run(3);
	}

	protected static void Restart()
	{
		string path = Application.persistentDataPath;
		Engine.Reset();
		Application.persistentDataPath = path;
		ResetSettings();
		Player.Boot();
		Player.Run(2);
	}

	protected static List<string> Options { get { return Player.Options().Select(Player.Label).ToList(); } }

	protected static void Tap(string label)
	{
		Player.Tap(Player.Options().First(o => Player.Label(o).StartsWith(label)));
		Player.Run(1.5f);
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
