/*
 * Gives each game test a reset engine, its own temporary data folder and the game's writable
 * statics put back to a snapshot. The snapshot is taken once, after every class constructor of the
 * two game assemblies has run. Helpers drive the game as a player would: Start boots past the
 * title, Restart reboots on the same folder, and Tap picks a menu option by its label. Dispose
 * resets the engine again and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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

	// The game's statics as a new process starts with them.
	static readonly List<(FieldInfo, object)> initialStatics = typeof(SCR_main).Assembly.GetTypes().Concat(typeof(BFStore).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsInitOnly && !f.IsLiteral)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	/// <summary>
	/// Clones arrays level by level, so a jagged array such as int[][] comes back with fresh inner
	/// arrays; any other value, lists and objects included, is returned as the same reference.
	/// </summary>
	static object Copy(object value)
	{
		Array a = value as Array;
		if (a == null) return value;
		a = (Array)a.Clone();
		for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i)), i);
		return a;
	}

	static void ResetSettings()
	{
		// Each value is copied again on the way out, so a test that edits a restored array in
		// place never alters the snapshot the next test starts from.
		foreach ((FieldInfo f, object v) in initialStatics) f.SetValue(null, Copy(v));
	}

	// The tagged singletons, as the start creates them.
	protected static void CreateSingletons() { Player.CreateSingletons(); }

	// The game from its start, past the title.
	protected static void Start(int tutorialStep, int coins = 850)
	{
		// Above zero, a save with that tutorial step and coin count is written first and the
		// engine is reset, so the boot below loads it; zero boots with no save, as a first run
		// does.
		if (tutorialStep > 0)
		{
			CreateSingletons();
			Saver.Load();
			Data.TutorialStep = tutorialStep;
			Data.Coins = coins;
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
		List<SCR_icon> options = Player.Options();
		// An exact label wins; otherwise the first label that starts with the text is tapped, so
		// "coin" matches "coin: 850"; with no match at all, First throws.
		Player.Tap(options.FirstOrDefault(o => Player.Label(o) == label) ?? options.First(o => Player.Label(o).StartsWith(label)));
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
