// Stand-in for the Unity engine's runtime services: Time, Application (LoadLevel tells the host),
// Screen, Input (a state the host and the tests set), PlayerPrefs (keys kept in a plain file under
// persistentDataPath), Debug and RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = Engine.Step;
		// A frame's time whatever the time scale, so a fade still runs while the game is paused.
		public static float unscaledDeltaTime { get { return Engine.Step; } }
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;
		public static float fixedDeltaTime { get { return Engine.Step * timeScale; } }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "kart-data");
		public static int targetFrameRate;
		public static string loadedLevelName = string.Empty;

		// A folder on this machine; a setting, so tests use a temporary one.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		// As in Unity, the level loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static readonly HashSet<string> keys = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();
		public static Vector3 acceleration;
		// The characters typed this frame ('\b' a backspace, '\n' the return key).
		public static string inputString = string.Empty;
		public static Vector3 mousePosition;
		static readonly bool[] mouse = new bool[3];
		static readonly bool[] mouseDown = new bool[3];

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

		// The state's setters, for the host and the tests.
		public static void SetKey(string name, bool down)
		{
			if (down) keys.Add(name);
			if (!down) keys.Remove(name);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMouse(int button, bool down, Vector3 position)
		{
			if (down && !mouse[button]) mouseDown[button] = true;
			mouse[button] = down;
			mousePosition = position;
		}
		public static void SetTouches(params Touch[] list) { touchList = list.ToList(); }

		internal static void EndFrame()
		{
			inputString = string.Empty;
			Array.Clear(mouseDown, 0, mouseDown.Length);
			// A touch that began or ended lasts one frame in that phase.
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
		}
		internal static void Clear()
		{
			keys.Clear();
			axes.Clear();
			touchList.Clear();
			acceleration = Vector3.zero;
			Array.Clear(mouse, 0, mouse.Length);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		// Where messages go; the host and the tests may point it elsewhere.
		public static Action<string> Output = s => Console.Error.WriteLine(s);
		public static bool logInfo = false;
		public static void Log(object message) { if (logInfo) Output(message + ""); }
		public static void LogWarning(object message) { if (logInfo) Output("Warning: " + message); }
		public static void LogError(object message) { Output("Error: " + message); }
		public static void LogException(Exception e) { Output("Exception: " + e); }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}
}
