using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A race from the menu, and a driver who steers it with the on-screen arrows (or by tilting), as a
// player does: looking at the road ahead and tapping the arrow towards it.
public abstract class RaceTest : GameTest
{
	const float Step = 0.05f;
	static int held = -1;
	static float heldFor;

	protected RaceTest()
	{
		held = -1;
		UnityEngine.Random.seed = 7;
	}

	// From the menu's first page: the race's mode, the first character, kart and course, then the
	// intro and countdown until the race is on.
	protected static void StartRace(string mode)
	{
		Tap("Single Player");
		Tap(mode);
		Tap("Select and Go");
		Player.Run(1);
		Tap("Go!");
		Player.Run(1);
		// A versus race starts on its course's icon; a time trial picks its course, then goes.
		Tap(mode == "Time Trial" ? "Go!" : "Grassy Hills");
		Player.Run(2);
	}

	// Until the race is on and its buttons have faded in.
	protected static void RunUntilGo()
	{
		RunUntil(() => Kart.controlOn == 2, 10);
		Player.Run(0.3f);
	}

	protected static SCR_vehicle Kart { get { return SCR_stage.vehicleStatic.First(v => v.id == 0); } }
	protected static IEnumerable<SCR_vehicle> Rivals { get { return SCR_stage.vehicleStatic.Where(v => v.id != 0); } }
	protected static SCR_stage Stage { get { return GameObject.FindWithTag("GameController").GetComponent<SCR_stage>(); } }

	protected static SCR_icon Option(string label) { return Player.Options().First(o => Player.Label(o).StartsWith(label)); }
	protected static List<string> ScreenLines { get { return Player.Screen().Split('\n').ToList(); } }

	// The steering arrows, left of the screen first: 0 steers left, 1 right.
	protected static SCR_icon Arrow(int side)
	{
		return Player.Options().Where(o => o.actionIcon == 5 || o.actionIcon == 6).OrderBy(o => o.transform.position.x).ElementAt(side);
	}

	// A tutorial message, tapped away once it is there.
	protected static void Message(string text)
	{
		RunUntil(() => Options.Contains(text), 1);
		Player.Tap(Option(text));
		RunUntil(() => !Options.Contains(text) && !Player.Texts().Contains(text), 1);
	}

	// Puts the kart down at each path node in turn, a frame apart, up to the given one, as if it
	// had driven there.
	protected static void Bring(SCR_vehicle v, int node)
	{
		while (v.pathfinder.path[0] != node)
		{
			Move(v, SCR_stage.path[v.pathfinder.path[1]].position);
			Player.Run(Engine.Step);
		}
	}

	protected static void Move(SCR_vehicle v, Vector3 to)
	{
		v.futurePos = to;
		v.transform.position = to;
	}

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Step) Player.Run(Step);
	}

	// Drives until done or the time is up, a tap at a time: held arrows are let go before the kart
	// slides into a drift.
	protected static void Drive(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Step)
		{
			Steer();
			Player.Run(Step);
		}
		Steer(-1);
	}

	static void Steer()
	{
		SCR_vehicle v = Kart;
		float off = 0;
		if (v.pControl != null && v.controlOn == 2)
		{
			Vector3 ahead = v.pathfinder.GetFuturePath(30) - v.transform.position;
			float travel = v.velMag > 5 ? Mathf.Atan2(v.velocity.x, v.velocity.z) : v.rotX * Mathf.Deg2Rad;
			off = Mathf.DeltaAngle(travel * Mathf.Rad2Deg, Mathf.Atan2(ahead.x, ahead.z) * Mathf.Rad2Deg);
		}
		if (SCR_input.controlType == SCR_input.CONTROL_TILT)
		{
			Input.acceleration = new Vector3(Mathf.Clamp(off / 30, -1, 1) / SCR_input.tiltMult[SCR_input.tiltSensitivity], 0, 0);
			return;
		}
		heldFor = held >= 0 ? heldFor + Step : 0;
		Steer(off > 6 && heldFor < 0.4f ? 1 : off < -6 && heldFor < 0.4f ? 0 : -1);
	}

	static void Steer(int side)
	{
		if (side == held || (side >= 0 && Time.timeScale == 0)) return;
		if (held >= 0) Player.Release();
		held = side;
		if (side >= 0) Player.Hold(Arrow(side));
	}
}
