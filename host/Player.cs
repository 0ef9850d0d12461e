// The start: plays the Unity player's part for this game, and no more. It creates the first scene's
// objects, runs frames, creates what each loaded scene holds for the code, draws the screen as text
// and turns commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	// What the first scene holds: the tagged singletons and the main object.
	public static void Boot()
	{
		Engine.LevelLoaded += CreateScene;
		CreateSingletons();
		GameObject main = Tagged("Main");
		main.SetActive(false);
		main.AddComponent<SCR_main>().initialScene = "title";
		main.AddComponent<SCR_soundControl>();
		main.AddComponent<SCR_gui>();
		main.AddComponent<SCR_input>();
		SwipeDetector swipe = main.AddComponent<SwipeDetector>();
		swipe.minSwipeDistX = 50;
		swipe.minSwipeDistY = 50;
		main.SetActive(true);
	}

	public static void CreateSingletons()
	{
		Tagged("MKGameData").AddComponent<MKGameData>();
		Tagged("MKGameDataSaver").AddComponent<MKGameDataSaver>();
	}

	static GameObject Tagged(string tag)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		return go;
	}

	// What each scene holds for the code: its controller, and the named objects the code finds.
	static void CreateScene(string level)
	{
		if (level == "title")
		{
			Tagged("GameController").AddComponent<SCR_title>();
		}
		if (level == "award ceremony")
		{
			new GameObject("cam").AddComponent<Camera>();
			GameObject ceremony = Tagged("GameController");
			ceremony.SetActive(false);
			ceremony.AddComponent<SCR_courseData>();
			ceremony.AddComponent<SCR_courseSetup>();
			// The fanfares: first place, second or third, and no cup.
			ceremony.AddComponent<AudioSource>();
			SCR_sound fanfare = ceremony.AddComponent<SCR_sound>();
			fanfare.audioClip = new[] { "first", "podium", "fail" }.Select(c => Resources.Load("Sounds/Award/" + c, typeof(AudioClip)) as AudioClip).ToArray();
			fanfare.volMult = new[] { 1f, 1f, 1f };
			fanfare.useDist = false;
			foreach (string name in new[] { "SND_chaChing", "SND_coinCount" })
			{
				GameObject sound = new GameObject(name);
				sound.transform.parent = ceremony.transform;
				sound.AddComponent<AudioSource>();
				SCR_sound sfx = sound.AddComponent<SCR_sound>();
				sfx.audioClip = new[] { Resources.Load("Sounds/Award/" + name, typeof(AudioClip)) as AudioClip };
				sfx.useDist = false;
			}
			SCR_awardCeremony award = ceremony.AddComponent<SCR_awardCeremony>();
			award.awardStandObj = Resources.Load("Objects/Award/OBJ_awardStand", typeof(GameObject)) as GameObject;
			award.balloonObj = Resources.Load("Objects/Award/OBJ_balloon", typeof(GameObject)) as GameObject;
			award.balloonTex = new[] { "red", "yellow", "blue" }.Select(c => Resources.Load("Textures/Award/TEX_balloon_" + c, typeof(Texture)) as Texture).ToArray();
			ceremony.SetActive(true);
		}
		if (level == "custom vehicle")
		{
			// As in a scene, every object is there before the controller wakes.
			GameObject vCam = new GameObject("vCam");
			new GameObject("cam").AddComponent<Camera>().transform.parent = vCam.transform;
			new GameObject("skyCam").AddComponent<Camera>();
			GameObject garage = Tagged("GameController");
			garage.SetActive(false);
			garage.AddComponent<SCR_customVehicle>();
			garage.AddComponent<AudioSource>();
			garage.AddComponent<SCR_sound>().useDist = false;
			garage.SetActive(true);
		}
		if (level == "menu")
		{
			GameObject menu = Tagged("GameController");
			menu.AddComponent<SCR_menu>();
			// The characters' voices, one clip each, played when one is chosen.
			menu.AddComponent<AudioSource>();
			SCR_sound voice = menu.AddComponent<SCR_sound>();
			voice.audioClip = SCR_main.characterStr.Select(c => Resources.Load("Sounds/Voice/" + c, typeof(AudioClip)) as AudioClip).ToArray();
			voice.volMult = voice.audioClip.Select(c => 1f).ToArray();
			voice.useDist = false;
		}
		if (level == "stage")
		{
			// The course's data and builder are there before the controller wakes and builds the race.
			GameObject stage = Tagged("GameController");
			stage.AddComponent<SCR_courseData>();
			stage.AddComponent<SCR_courseSetup>();
			stage.AddComponent<SCR_stage>();
		}
	}

	public static void Run(float seconds)
	{
		for (int i = 0; i < Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.Step)); i++)
		{
			Engine.Frame();
		}
	}

	// The texts that are on, top of the screen first. A text by an option that its label holds (the
	// coins by the coin display, a course's name) is left to that option.
	public static List<string> Texts()
	{
		List<SCR_icon> options = Options();
		HashSet<TextMesh> onOptions = new HashSet<TextMesh>(options.Where(o => o.text).Select(o => o.text.GetComponent<TextMesh>())
			.Concat(options.Select(o => o.GetComponent<SCR_iconSlider>()).Where(s => s != null && s.text != null).SelectMany(s => s.text.Where(t => t).Select(t => t.GetComponent<TextMesh>()))));
		return Engine.Objects.Select(o => o.GetComponent<TextMesh>())
			.Where(t => t != null && !onOptions.Contains(t) && t.color.a > 0.05f && t.text.Trim().Length > 0 && t.renderer.enabled
				&& !options.Any(o => Distance(t, o) < 3 && Label(o).Contains(t.text.Replace("\n", " "))))
			.OrderByDescending(t => Mathf.Round(t.transform.position.z * 10)).ThenBy(t => t.transform.position.x)
			.Select(t => t.text.Replace("\n", " ")).ToList();
	}

	// The options that can be tapped, top of the screen first. A race's button that has faded out
	// (the item button with no item) is not one.
	public static List<SCR_icon> Options()
	{
		return Engine.Objects.Select(o => o.GetComponent<SCR_icon>())
			.Where(i => i != null && i.collider != null && i.collider.enabled && (i.isActive || i.locked > 0))
			.OrderByDescending(i => Mathf.Round(i.transform.position.z * 10)).ThenBy(i => i.transform.position.x).ToList();
	}

	// What an option is: its own text (a bare count with its picture); else its picture, a course
	// by the course's name, an arrow with its direction and what it changes (the text on its row),
	// anything else with the text by it. (locked) where the game refuses the tap: a carousel's side
	// course is moved to instead.
	public static string Label(SCR_icon option)
	{
		string label = option.text ? option.text.GetComponent<TextMesh>().text.Replace("\n", " ") : string.Empty;
		SCR_iconSlider slider = option.GetComponent<SCR_iconSlider>();
		if (label.Trim().Length == 0 && slider != null && slider.text != null)
		{
			label = string.Join(" ", slider.text.Where(t => t).Select(t => t.GetComponent<TextMesh>().text.Replace("\n", " ")));
		}
		if (label.Trim().Length == 0 && option.isBackButton) label = "Back";
		if (label.Trim().Length > 0 && !label.Any(char.IsLetter)) label = Picture(option) + ": " + label;
		if (label.Trim().Length == 0)
		{
			int course = option.icon ? Array.IndexOf(SCR_gui.courseIconTex, option.icon.renderer.material.mainTexture) : -1;
			label = Picture(option);
			if (course >= 0) label = Language.Get(SCR_courseData.courseName[course]) + (course == SCR_main.track && !option.mover ? " (chosen)" : string.Empty);
			else if (label.EndsWith("Arrow")) label += (option.scaleBase[0] < 0 ? " <" : " >") + (option.isArrow ? Near(option, true) : string.Empty);
			else label += Near(option, false);
		}
		if (option.locked > 0 && !option.mover) label += " (locked)";
		return label;
	}

	// An option's picture, named after its art: the icon on it, else its own; where that is a plain
	// button (a hidden one over the coins or the kart, a box round a portrait), the picture at its
	// place, a part of a model before a whole.
	static string Picture(SCR_icon option)
	{
		Renderer art = option.icon ? option.icon.renderer : option.renderer;
		if (art.material.mainTexture.name.StartsWith("TEX_option_"))
		{
			art = Engine.Objects.Select(o => o.GetComponent<Renderer>())
				.Where(r => r != null && r.enabled && r.material != null && r.material.mainTexture != null && r.GetComponent<SCR_icon>() != option && (r.GetComponent<SCR_icon>() == null || r.collider == null) && Distance(r, option) < 5)
				.OrderBy(r => Distance(r, option)).ThenBy(r => r.transform.parent == null).FirstOrDefault() ?? art;
		}
		return art.material.mainTexture.name.Replace("TEX_", string.Empty);
	}

	// The text by an option, or on its row (not another option's), as ": text" or " text".
	static string Near(SCR_icon option, bool onRow)
	{
		TextMesh near = Engine.Objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.text.Trim().Length > 0 && t.color.a > 0.05f
			&& (!onRow || Mathf.Abs(t.transform.position.z - option.transform.position.z) < 0.3f && !Engine.Objects.Any(o => o.GetComponent<SCR_icon>() != null && o.GetComponent<SCR_icon>().text == t.GetComponent<SCR_text>())))
			.OrderBy(t => Distance(t, option)).FirstOrDefault();
		if (near == null || (!onRow && Distance(near, option) >= 2.5f)) return string.Empty;
		return (onRow ? " " : ": ") + near.text.Replace("\n", " ");
	}

	static float Distance(Component a, Component b)
	{
		Vector3 d = a.transform.position - b.transform.position;
		return new Vector2(d.x, d.z).magnitude;
	}

	public static string Screen()
	{
		List<string> lines = new List<string> { "== " + Application.loadedLevelName + " ==" };
		lines.AddRange(Texts());
		foreach (SCR_statBar bar in Engine.Objects.Select(o => o.GetComponent<SCR_statBar>()).Where(b => b != null))
		{
			Rect holder = bar.guiTexture.pixelInset, fill = bar.transform.Find("bar").guiTexture.pixelInset;
			lines.Add("bar " + Mathf.RoundToInt(100 * fill.width / holder.width) + "%");
		}
		// The race's progress bar: each racer's marker, the furthest through the race first.
		foreach (SCR_progressBar bar in Engine.Objects.Select(o => o.GetComponent<SCR_progressBar>()).Where(b => b != null && b.guiTexture.color.a > 0.05f))
		{
			Rect holder = bar.guiTexture.pixelInset;
			lines.Add("progress " + string.Join(", ", bar.transform.Cast<Transform>().Select(m => m.guiTexture)
				.Select(m => new { m.name, at = Mathf.RoundToInt(100 * (m.pixelInset.x + m.pixelInset.width / 2 - holder.x) / holder.width) })
				.OrderByDescending(m => m.at).Select(m => m.name + " " + m.at + "%")));
		}
		List<SCR_icon> options = Options();
		for (int i = 0; i < options.Count; i++)
		{
			lines.Add("[" + (i + 1) + "] " + Label(options[i]));
		}
		return string.Join("\n", lines);
	}

	static Vector3 ScreenPoint(SCR_icon option)
	{
		return Camera.main.WorldToScreenPoint(option.collider.transform.position);
	}

	// A touch at a place on screen: down one frame, up the next, as a finger taps.
	public static void Tap(Vector2 at)
	{
		Touch(new UnityEngine.Touch { fingerId = 0, position = at, phase = TouchPhase.Began, tapCount = 1 });
		Touch(new UnityEngine.Touch { fingerId = 0, position = at, phase = TouchPhase.Ended, tapCount = 1 });
	}

	public static void Tap(SCR_icon option) { Tap(ScreenPoint(option)); }

	public static void Hold(SCR_icon option)
	{
		Touch(new UnityEngine.Touch { fingerId = 1, position = ScreenPoint(option), phase = TouchPhase.Began, tapCount = 1 });
	}

	public static void Release()
	{
		UnityEngine.Touch[] held = Input.touches;
		for (int i = 0; i < held.Length; i++) held[i].phase = TouchPhase.Ended;
		Input.SetTouches(held);
		Engine.Frame();
	}

	public static void Swipe(int dirX, int dirY)
	{
		Vector2 centre = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
		Vector2 end = centre + new Vector2(dirX, dirY) * (UnityEngine.Screen.height / 4);
		Touch(new UnityEngine.Touch { fingerId = 2, position = centre, phase = TouchPhase.Began });
		Touch(new UnityEngine.Touch { fingerId = 2, position = end, phase = TouchPhase.Ended });
	}

	static void Touch(UnityEngine.Touch touch)
	{
		List<UnityEngine.Touch> all = Input.touches.Where(t => t.fingerId != touch.fingerId).ToList();
		all.Add(touch);
		Input.SetTouches(all.ToArray());
		// A touch is also the mouse, as on a phone.
		Input.SetMouse(0, touch.phase == TouchPhase.Began, touch.position);
		Engine.Frame();
	}

	// One command; false when the session ends.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		List<SCR_icon> options = Options();
		int n;
		if ((w[0] == "tap" || w[0] == "hold") && w.Length > 1 && (!int.TryParse(w[1], out n) || n < 1 || n > options.Count))
		{
			Console.WriteLine("no option " + w[1]);
			return true;
		}
		switch (w[0])
		{
			case "tap":
				if (w.Length == 1) Tap(new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2));
				else Tap(options[int.Parse(w[1]) - 1]);
				break;
			case "hold": Hold(options[int.Parse(w[1]) - 1]); break;
			case "release": Release(); break;
			case "key": Input.SetKey(w[1], w.Length < 3 || w[2] == "down"); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0); break;
			case "swipe": Swipe(w[1] == "left" ? -1 : w[1] == "right" ? 1 : 0, w[1] == "up" ? 1 : w[1] == "down" ? -1 : 0); break;
			case "wait": Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "quit": return false;
			default: Console.WriteLine("commands: tap [N], hold N, release, key NAME [down|up], tilt X, swipe left|right|up|down, wait SECONDS, quit"); return true;
		}
		if (w[0] != "wait") Run(1.5f);
		return !Application.quitRequested;
	}

	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
		}
		Boot();
		Run(2);
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Command(line)) break;
			Console.WriteLine(Screen());
		}
	}
}
