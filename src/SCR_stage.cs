/*
 * Runs one race scene from setup to hand-off. Awake builds local-player and opponent vehicles at
 * the course start points, the HUD and the sounds, then enters state 20 (or 24 when the intro is
 * skipped). Update advances timers and calls UpdateState, a numbered state machine covering the
 * countdown (20–25), the finish display (30–32), the result options (41, 45, 46) and the scene
 * exit (50). During the race a coroutine re-sorts `vehicle` by progress every 0.15 seconds, so
 * array index equals place. RacerFinished, the finish-music coroutine and FinishResultTable move
 * the machine into the result states. Static fields share track data and the vehicle list with
 * other scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SCR_stage : MonoBehaviour
{
	/// <summary>
	/// Highest lap number reported through NewLap. It starts at 1 and only rises. UpdateLap also
	/// uses it to pick the row of each lap-time text.
	/// </summary>
	private int lap = 1;
	/// <summary>
	/// Highest lap index already recorded in time trial. Starting at -1 lets index 0 through the
	/// `lapIndex &gt; lapTimeTrial` check.
	/// </summary>
	private int lapTimeTrial = -1;
	/// <summary>
	/// [0] counts every finisher and [1] counts finishers driven by a local player. RacerFinished
	/// compares both counts to decide when the race ends.
	/// </summary>
	private int[] racerFinished = new int[2];

	private SCR_playerControl[] player;

	[HideInInspector]
	public SCR_vehicle[] vehicle;

	private SCR_opponent[] opponent;

	private SCR_camStage[] cam;

	[HideInInspector]
	public SCR_firstPlay firstPlay;

	private SCR_icon[] stageButton;

	private SCR_text speedText;

	private SCR_icon[] steeringArrow;

	public static Vector3[] path0;

	public static Vector3[] path1;

	public static float[] pathWidth;

	public static int[] pathCheckPoint;

	public static Transform[] route;

	public static float lapLength;

	public static float trackLength;

	/// <summary>
	/// Coin count for this race, seeded from the saved total in Awake and written back to the
	/// profile in RaceOver.
	/// </summary>
	private int coin;

	/// <summary>
	/// Seconds left before the coin counter hides again; CollectCoin sets it to 1.5.
	/// </summary>
	private float coinCD;

	/// <summary>
	/// Time trial only: each entry is one lap's own duration, not a running total.
	/// </summary>
	private float[] lapTime;

	private SCR_text[] lapText;

	public static float[] pathDist;

	public static Transform[] path;

	public static SCR_itemHolder coinHolder;

	public static bool waterOn;

	public static float fallLevel;

	/// <summary>
	/// Current step of the state machine. 0 means idle, and Update then skips UpdateState.
	/// </summary>
	private int state;

	/// <summary>
	/// Seconds since the last SetState or StateNext. The state thresholds in UpdateState measure
	/// against it.
	/// </summary>
	private float stateCounter;

	private bool raceOn;

	private bool playerFinished;

	private SCR_progressBar progressBar;

	[HideInInspector]
	public bool boostStartWindow;

	private float engineSoundCounter;

	/// <summary>
	/// Counts down from the vehicle count. Each 0.1 s one vehicle, from the last index toward 0,
	/// gets NewEvent(0); the count stops at 0.
	/// </summary>
	private int engineSoundState;

	[HideInInspector]
	public float highestPlayerProgress;

	private SCR_icon[] option;

	private bool pauseAllowed;

	private bool paused;

	/// <summary>
	/// A pause press is accepted only while this is 0. Update moves it toward 0 by
	/// SCR_main.counterMult per frame.
	/// </summary>
	private float pauseCD;

	public float timer;

	private SCR_text timeText;

	/// <summary>
	/// Result-table icons by column: [0] character portraits, [1] local-player markers, [2]
	/// standings-change markers. Left null until CreateResultTable runs.
	/// </summary>
	private SCR_icon[][] icon;

	/// <summary>
	/// Set once in Awake to the array created there. UpdateProgress later replaces `vehicle` with a
	/// new sorted array, so this keeps creation order: index 0 stays the first local player.
	/// </summary>
	public static SCR_vehicle[] vehicleStatic = null;

	/// <summary>
	/// Static so the static CreateSplash can reach it. It is assigned in SetupSound, which runs in
	/// Awake.
	/// </summary>
	private static SCR_soundStack SND_splash;

	private SCR_soundStack SND_countDown;

	/// <summary>
	/// When true, Awake skips Intro and jumps straight to state 24, the last countdown step.
	/// </summary>
	private bool skipIntro;

	/// <summary>
	/// Searches for id 0 by linear scan rather than by index, so it works after `vehicle` has been
	/// re-sorted. Returns null if no vehicle has id 0.
	/// </summary>
	private SCR_vehicle PlayerVehicle
	{
		get
		{
			for (int i = 0; i < vehicle.Length; i++)
			{
				if (vehicle[i].id == 0)
				{
					return vehicle[i];
				}
			}
			return null;
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Started by RaceStart. After two seconds of race it shows the control hint to players who
	/// have not started the tutorial, and the rocket-boost hint at tutorial step 2.
	/// </summary>
	private IEnumerator ShowTutorialStep()
	{
		yield return new WaitForSeconds(2f);
		if (!MKSingleton<MKPlayer>.Instance.HasStartedTutorial)
		{
			firstPlay.ControlMessage();
		}
		if (MKSingleton<MKPlayer>.Instance.TutorialStep == 2)
		{
			firstPlay.RocketBoostMessage();
		}
		yield break;
	}

	public void Awake()
	{
		GameObject camObject = (GameObject)UnityEngine.Object.Instantiate(SCR_gui.camObj[0], new Vector3(0f, 100f, 0f), Quaternion.Euler(new Vector3(90f, 0f, 0f)));
		BFDebug.NotUsed(camObject);
		SCR_courseData courseData = GetComponent<SCR_courseData>();
		SCR_courseSetup courseSetup = GetComponent<SCR_courseSetup>();
		// Course geometry must exist before vehicles are placed, since startPoint is read from
		// courseSetup further down.
		courseSetup.StartUp(SCR_main.track, true);
		coin = MKSingleton<MKPlayer>.Instance.Coins;
		int i = 0;
		// Grand prix and VS race six vehicles. Any other mode is a solo run, so only that mode
		// allocates per-lap time storage sized to the track's lap count.
		if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX || SCR_main.raceMode == SCR_main.RACEMODE_VS)
		{
			SCR_main.vehicleTotal = 6;
		}
		else
		{
			SCR_main.vehicleTotal = 1;
			lapTime = new float[SCR_main.trackLapTotal[SCR_main.track]];
			lapText = new SCR_text[lapTime.Length];
		}
		// Step 1 is advanced to 2 before the check below, so a player arriving at step 1 gets the
		// first-play helper for the rocket-boost hint.
		if (MKSingleton<MKPlayer>.Instance.TutorialStep == 1)
		{
			MKSingleton<MKPlayer>.Instance.TutorialStep = 2;
		}
		if (MKSingleton<MKPlayer>.Instance.TutorialStep == 0 || MKSingleton<MKPlayer>.Instance.TutorialStep == 2)
		{
			gameObject.AddComponent<SCR_firstPlay>();
			firstPlay = GetComponent<SCR_firstPlay>();
		}
		// startPoint_dir counts 45-degree steps around the vertical axis; for example, a value of
		// 2 faces the grid at 90 degrees.
		Quaternion startRot = Quaternion.Euler(new Vector3(0f, courseData.startPoint_dir[0] * 45, 0f));
		vehicle = new SCR_vehicle[SCR_main.vehicleTotal];
		player = new SCR_playerControl[SCR_main.localPlayerTotal];
		cam = new SCR_camStage[player.Length];
		GameObject navHolder = new GameObject("navHolder");
		BFDebug.NotUsed(navHolder);
		Vector3 startPos = Vector3.zero;
		// Local players take the first indices of `vehicle`. In grand prix the grid slot comes
		// from each racer's previous standing in gpPlace; otherwise it is the racer's own index.
		for (i = 0; i < SCR_main.localPlayerTotal; i++)
		{
			if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
			{
				startPos = courseSetup.startPoint[SCR_main.gpPlace[i]];
			}
			else
			{
				startPos = courseSetup.startPoint[i];
			}
			vehicle[i] = SCR_main.CreateVehicle(SCR_main.pCharacter[i], SCR_customVehicle.vHull[SCR_main.pVehicle[i]], SCR_customVehicle.vTire[SCR_main.pVehicle[i]], SCR_customVehicle.vAccessory[SCR_main.pVehicle[i]], SCR_customVehicle.GetLevel(SCR_main.pVehicle[i]), SCR_customVehicle.vColour[SCR_main.pVehicle[i]], startPos, startRot);
			vehicle[i].gameObject.AddComponent<SCR_playerControl>();
			player[i] = vehicle[i].gameObject.GetComponent<SCR_playerControl>();
			player[i].StartUp(i);
			vehicle[i].StartUpRace(i);
			cam[i] = player[i].cam;
		}
		// Only local-player transforms are handed to the sound system.
		Transform[] playerTransforms = new Transform[SCR_main.localPlayerTotal];
		for (i = 0; i < playerTransforms.Length; i++)
		{
			playerTransforms[i] = vehicle[i].transform;
		}
		SCR_soundControl.InitiateStage(playerTransforms);
		int opponentIndex = 0;
		opponent = new SCR_opponent[vehicle.Length - SCR_main.localPlayerTotal];
		// Gives opponents characters cycling upward from the first player's, wrapping at 5 and
		// skipping the player's own. Example: player 3 with five opponents gives 4, 0, 1, 2, then
		// 3 is skipped to 4, so one character repeats.
		int characterTotal = 5;
		int[] opponentCharacter = new int[SCR_main.vehicleTotal - SCR_main.localPlayerTotal];
		int character = SCR_main.pCharacter[0];
		for (i = 0; i < opponentCharacter.Length; i++)
		{
			character++;
			if (character == characterTotal)
			{
				character = 0;
			}
			if (character == SCR_main.pCharacter[0])
			{
				character++;
				if (character == characterTotal)
				{
					character = 0;
				}
			}
			opponentCharacter[i] = character;
		}
		// Opponents fill the indices after the local players. Their parts, level and colour are
		// read from opData, opLevel and opColour at the vehicle index, while the character uses
		// the separate opponent counter.
		for (i = SCR_main.localPlayerTotal; i < SCR_main.vehicleTotal; i++)
		{
			if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
			{
				startPos = courseSetup.startPoint[SCR_main.gpPlace[i]];
			}
			else
			{
				startPos = courseSetup.startPoint[i];
			}
			vehicle[i] = SCR_main.CreateVehicle(opponentCharacter[opponentIndex], SCR_main.opData[i][0], SCR_main.opData[i][1], SCR_main.opData[i][2], SCR_main.opLevel[i], SCR_main.opColour[i], startPos, startRot);
			vehicle[i].gameObject.AddComponent<SCR_opponent>();
			vehicle[i].StartUpRace(i);
			opponent[opponentIndex] = vehicle[i].GetComponent<SCR_opponent>();
			opponent[opponentIndex].StartUp(i);
			opponentIndex++;
		}
		vehicleStatic = vehicle;
		CreateProgressBar();
		CreateCoinDisplay();
		SCR_gui.CreateFade(0);
		// The skip path fires the vehicles' intro event directly and jumps to state 24, so only
		// the final countdown step runs.
		if (!skipIntro)
		{
			Intro(1);
		}
		else
		{
			VehicleCycle(0);
			SetState(24);
		}
		// Touch and mouse controls get on-screen steering arrows and a button. They are created
		// hidden here and shown by CreateGui at race start.
		if (SCR_input.mouseControl)
		{
			CreateSteeringArrow();
			CreateStageButtons();
		}
		// Starts the staggered engine-sound sequence that UpdateEngineSound walks down to zero.
		engineSoundState = vehicle.Length;
		SetupSound();
		ReportRaceInitializationEvents();
	}

	private void ReportRaceInitializationEvents()
	{
		// Sends analytics for the first local player's character, vehicle type, track and control
		// scheme; tilt sensitivity is sent only for tilt control.
		string chaName = PlayerVehicle.character.chaName;
		MKEvent.TrackEvent(MKEvent.Race.CharacterSelected(chaName));
		SCR_vehicleSetup vehicleSetup = PlayerVehicle.GetComponent<SCR_vehicleSetup>();
		MKEvent.TrackEvent(MKEvent.Race.VehicleSelected(vehicleSetup.KartType.VehicleTypeName()));
		string trackName = SCR_main.TrackName;
		MKEvent.TrackEvent(MKEvent.Race.TrackSelected(trackName));
		MKEvent.TrackEvent(MKEvent.Race.ControlType(SCR_input.ControlTypeAsString));
		if (SCR_input.IsControlTypeTilt)
		{
			MKEvent.TrackEvent(MKEvent.Race.TiltSensitivity(SCR_input.TiltSensitivityAsString));
		}
	}

	private void CreateProgressBar()
	{
		GameObject progressBarObj = (GameObject)UnityEngine.Object.Instantiate(SCR_gui.progressBarObj, Vector3.zero, Quaternion.identity);
		progressBar = progressBarObj.GetComponent<SCR_progressBar>();
	}

	private void CreateCoinDisplay()
	{
		SCR_gui.CreateCoin(new Vector2(0f, 0.09f), new Vector2(0.5f, 0f), false);
		SCR_gui.UpdateCoins();
		SCR_gui.ShowCoin(false);
	}

	private void CreateSteeringArrow()
	{
		// Builds two mirrored arrows at x ±0.13. Each pivots on its inner edge, the right arrow's
		// x scale is negated, and they use action icons 5 and 6.
		steeringArrow = new SCR_icon[2];
		Vector2[] arrowPos = new Vector2[]
		{
			new Vector2(-0.13f, 0f),
			new Vector2(0.13f, 0f)
		};
		Vector2[] arrowPivot = new Vector2[]
		{
			new Vector2(1f, 0.5f),
			new Vector2(0f, 0.5f)
		};
		for (int i = 0; i < 2; i++)
		{
			GameObject arrowObj = (GameObject)UnityEngine.Object.Instantiate(SCR_gui.steeringArrowObj, Vector3.zero, Quaternion.identity);
			steeringArrow[i] = arrowObj.GetComponent<SCR_icon>();
			if (i == 1)
			{
				steeringArrow[i].scaleBase[0] *= -1f;
			}
			steeringArrow[i].StartUpOption(null, -1, -1, 0);
			steeringArrow[i].StartUp(arrowPos[i], arrowPivot[i]);
			steeringArrow[i].SetPlayerControl(player[0]);
			steeringArrow[i].SetActionIcon(5 + i);
			steeringArrow[i].optionHold = true;
			steeringArrow[i].Appear(false);
		}
	}

	private void CreateStageButtons()
	{
		// Creates a single button at the top-left with action icon 3, hidden until CreateGui.
		stageButton = new SCR_icon[1];
		GameObject buttonObj = (GameObject)UnityEngine.Object.Instantiate(SCR_input.optionObj[1], Vector3.zero, Quaternion.identity);
		stageButton[0] = buttonObj.GetComponent<SCR_icon>();
		stageButton[0].StartUpOption(null, 100, 0, 0);
		stageButton[0].StartUp(new Vector2(0.1f, -0.1f), new Vector2(0f, 1f));
		stageButton[0].SetFlashLimit(1);
		stageButton[0].SetActionIcon(3);
		stageButton[0].SetTexture(4);
		stageButton[0].Appear(false);
	}

	private void SetupSound()
	{
		GameObject splashSoundObj = (GameObject)UnityEngine.Object.Instantiate(SCR_soundControl.SND_splash, Vector3.zero, Quaternion.identity);
		splashSoundObj.transform.parent = transform;
		SND_splash = splashSoundObj.GetComponent<SCR_soundStack>();
	}

	public void UpdateProgress()
	{
		// Sorts by progress, highest first. LINQ orderby is stable, so tied vehicles keep their
		// previous relative order.
		vehicle = (from x in vehicle
		orderby x.pathfinder.progress descending
		select x).ToArray<SCR_vehicle>();
		int i = 0;
		// With one local player this becomes that player's progress. With several it ends as the
		// largest local-player progress.
		highestPlayerProgress = -10000f;
		for (i = 0; i < vehicle.Length; i++)
		{
			if (vehicle[i].pControl)
			{
				vehicle[i].pControl.cam.UpdatePlace(i);
				if (SCR_main.localPlayerTotal == 1)
				{
					highestPlayerProgress = vehicle[i].pathfinder.progress;
				}
				else if (vehicle[i].pathfinder.progress > highestPlayerProgress)
				{
					highestPlayerProgress = vehicle[i].pathfinder.progress;
				}
			}
			// Place equals the sorted index. The progress bar is keyed by id so each marker
			// follows its own vehicle whatever the order.
			vehicle[i].place = i;
			progressBar.UpdateProgress(vehicle[i].id, vehicle[i].pathfinder.progress, vehicle[i].pathfinder.lap);
		}
	}

	private void Update()
	{
		if (raceOn)
		{
			// Uses scaled time, so the race timer stops while the pause menu sets timeScale to 0.
			timer += Time.deltaTime;
			if (timeText)
			{
				UpdateTime();
			}
		}
		if (coinCD > 0f)
		{
			coinCD = Mathf.MoveTowards(coinCD, 0f, Time.deltaTime);
			if (coinCD == 0f)
			{
				SCR_gui.ShowCoin(false);
			}
		}
		if (state > 0)
		{
			UpdateState();
		}
		if (engineSoundState > 0)
		{
			UpdateEngineSound();
		}
		if (pauseCD > 0f)
		{
			// Unlike the other counters, this one steps by SCR_main.counterMult instead of
			// deltaTime.
			pauseCD = Mathf.MoveTowards(pauseCD, 0f, SCR_main.counterMult);
		}
	}

	private IEnumerator ProgressCounter()
	{
		// Runs until RaceOver stops it by name, which is why it is started with the string
		// overload.
		while (true)
		{
			UpdateProgress();
			yield return new WaitForSeconds(0.15f);
		}
	}

	private void UpdateState()
	{
		stateCounter += Time.deltaTime;
		// The blocks are separate ifs, not else-ifs. A state reached through StateNext can run in
		// the same frame only when it has no time threshold; that is how 21 follows 20
		// immediately.
		if (state == 20 && stateCounter >= 2.5f)
		{
			StateNext();
		}
		// Timeline from intro start: counts 0, 1 and 2 appear at 2.5, 3.5 and 4.5 s, and count 3
		// at 5.5 s. The boost-start window opens at 5.25 s and closes at race start, 5.7 s.
		if (state == 21)
		{
			CountDown(0);
			for (int i = 0; i < player.Length; i++)
			{
				player[i].cam.CreateGui(true);
			}
			StateNext();
		}
		if (state == 22 && stateCounter >= 1f)
		{
			CountDown(1);
			StateNext();
		}
		if (state == 23 && stateCounter >= 1f)
		{
			CountDown(2);
			StateNext();
		}
		if (state == 24)
		{
			if (stateCounter >= 0.75f)
			{
				boostStartWindow = true;
			}
			if (stateCounter >= 1f)
			{
				CountDown(3);
				StateNext();
			}
		}
		if (state == 25 && stateCounter >= 0.2f)
		{
			boostStartWindow = false;
			RaceStart();
			SetState(0);
		}
		// Removes the timer text (group 5). `state++` does not reset stateCounter, so the 1.9 s
		// test for state 31 is measured from entering 30, which is 0.4 s after this step.
		if (state == 30 && stateCounter >= 1.5f)
		{
			SCR_gui.RemoveText(5);
			state++;
		}
		if (state == 31 && stateCounter >= 1.9f)
		{
			if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX || SCR_main.raceMode == SCR_main.RACEMODE_VS)
			{
				CamCycle(0);
				StateNext();
			}
			else
			{
				// Time trial shows its own table at once and jumps to 41 for the continue option.
				// Grand prix and VS reach 41 through the FinishMusic coroutine instead.
				CamCycle(2);
				CreateTimeTrialTable();
				SetState(41);
			}
		}
		if (state == 32 && stateCounter >= 2.6)
		{
			CamCycle(1);
			SetState(0);
		}
		// Adds the continue option 0.13 s after the table: variant 0 for grand prix, 2 for VS and
		// 3 for time trial. It also records finish analytics for the first local player's place.
		if (state == 41 && stateCounter >= 0.13f)
		{
			if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
			{
				CreateResultTableOption(0);
			}
			else if (SCR_main.raceMode == SCR_main.RACEMODE_VS)
			{
				CreateResultTableOption(2);
				// The first VS race of a player who has not started the tutorial moves them to
				// tutorial step 1 and easy difficulty, and saves both stores.
				if (!MKSingleton<MKPlayer>.Instance.HasStartedTutorial)
				{
					MKSingleton<MKPlayer>.Instance.TutorialStep = 1;
					SCR_main.difficulty = SCR_main.DIFFICULTY_EASY;
					MKSingleton<MKPlayerPreferences>.Instance.Save();
					MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
				}
			}
			else if (SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL)
			{
				CreateResultTableOption(3);
			}
			UniRate.Instance.LogEvent(false);
			MKEvent.TrackEvent(MKEvent.Race.RaceType.Finished);
			int place = PlayerVehicle.place;
			string trackName = SCR_main.TrackName;
			MKEvent.TrackEvent(MKEvent.Race.FinishPlace(place));
			MKEvent.TrackEvent(MKEvent.Race.Track(trackName).FinishPlace(place));
			SetState(0);
		}
		// Entered from FinishResultTable(0). Shows grand prix standings, then its continue option
		// 0.13 s later.
		if (state == 45 && stateCounter >= 0.3f)
		{
			CreateResultTable(1);
			StateNext();
		}
		if (state == 46 && stateCounter >= 0.13f)
		{
			CreateResultTableOption(1);
			SetState(0);
		}
		if (state == 50 && stateCounter >= 0.2f)
		{
			// Grand prix advances to the next track. After the last race it goes to the award
			// ceremony; otherwise gotoScene is left as it is.
			if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
			{
				SCR_main.track++;
				SCR_main.gpRace++;
				if (SCR_main.gpRace == SCR_main.trackTotal)
				{
					AwardCeremonySetup();
					SCR_main.gotoScene = "award ceremony";
					SCR_menu.menuReady = 0;
					SCR_input.swipeOptionCurrent = 0;
				}
			}
			if (SCR_main.raceMode == SCR_main.RACEMODE_VS)
			{
				AwardCeremonySetup();
				SCR_main.gotoScene = "award ceremony";
				SCR_menu.menuReady = 0;
			}
			if (SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL)
			{
				CamCycle(1);
				SCR_main.gotoScene = "menu";
				SCR_menu.menuReady = 6;
			}
			// Every mode ends with the same fade of screen and music, then the machine goes idle.
			SCR_main.FadeOut(1);
			SCR_soundControl.FadeOutMusic(1);
			SetState(0);
		}
	}

	private void SetState(int com)
	{
		state = com;
		stateCounter = 0f;
	}

	private void StateNext()
	{
		state++;
		stateCounter = 0f;
	}

	private void AwardCeremonySetup()
	{
		// Copies data in the current `vehicle` order: points order after the standings table,
		// otherwise the last progress order. partType has four slots but only three are filled,
		// and partLevel stores the vehicle's own array, not a copy.
		SCR_awardCeremony.partType = new int[vehicle.Length][];
		SCR_awardCeremony.characterType = new int[vehicle.Length];
		SCR_awardCeremony.colour = new int[vehicle.Length];
		SCR_awardCeremony.id = new int[vehicle.Length];
		SCR_awardCeremony.partLevel = new int[vehicle.Length][];
		for (int i = 0; i < vehicle.Length; i++)
		{
			SCR_awardCeremony.partType[i] = new int[4];
			SCR_awardCeremony.partType[i][0] = vehicle[i].partType[0];
			SCR_awardCeremony.partType[i][1] = vehicle[i].partType[1];
			SCR_awardCeremony.partType[i][2] = vehicle[i].partType[2];
			SCR_awardCeremony.partLevel[i] = vehicle[i].partLevel;
			SCR_awardCeremony.colour[i] = vehicle[i].colour;
			SCR_awardCeremony.characterType[i] = vehicle[i].character.id;
			SCR_awardCeremony.id[i] = vehicle[i].id;
		}
	}

	private void UpdateEngineSound()
	{
		// With six vehicles, indices 5 down to 0 get NewEvent(0) at 0.1 s intervals, the last at
		// 0.6 s.
		engineSoundCounter += Time.deltaTime;
		if (engineSoundCounter >= 0.1f)
		{
			engineSoundCounter = 0f;
			engineSoundState--;
			vehicle[engineSoundState].NewEvent(0);
		}
	}

	public void SwipeItem(int swipeDir)
	{
		// Uses the creation-order array, so index 0 is the first local player. controlOn 2 is the
		// value RaceStart sets, and a timeScale of 0 blocks item use while paused.
		if (vehicleStatic[0].controlOn == 2 && Time.timeScale > 0f)
		{
			vehicleStatic[0].character.fireDir = swipeDir;
			vehicleStatic[0].itemHandler.UseItem(true);
		}
	}

	private void Intro(int com)
	{
		// Only command 1 does anything: it starts the intro music, enters state 20 and runs the
		// intro for every vehicle and player.
		if (com == 1)
		{
			SCR_soundControl.PlayMusic("raceIntro");
			SetState(20);
			VehicleCycle(0);
			for (int i = 0; i < player.Length; i++)
			{
				player[i].Intro();
			}
		}
	}

	private void RaceStart()
	{
		// Releases every racer, then shows the HUD, enables control, allows pausing and starts the
		// race timer.
		for (int i = 0; i < player.Length; i++)
		{
			player[i].Go();
		}
		for (int j = 0; j < opponent.Length; j++)
		{
			opponent[j].Go();
		}
		CreateGui();
		SetVehicleControl(2);
		pauseAllowed = true;
		raceOn = true;
		StartCoroutine("ProgressCounter");
		StartCoroutine("ShowTutorialStep");
		for (int k = 0; k < vehicle.Length; k++)
		{
			vehicle[k].RaceStart();
		}
		SCR_soundControl.PlayMusic("course_" + SCR_main.track.ToString());
	}

	private void CountDown(int com)
	{
		// Counts 0–2 play sound 0. Count 0 creates the sound object first, so when the intro is
		// skipped and only count 3 runs, SND_countDown is still null and no sound plays.
		if (com >= 0 && com < 3)
		{
			if (com == 0)
			{
				GameObject countDownSoundObj = (GameObject)UnityEngine.Object.Instantiate(SCR_soundControl.SND_countDown, Vector3.zero, Quaternion.identity);
				countDownSoundObj.transform.parent = transform;
				SND_countDown = countDownSoundObj.GetComponent<SCR_soundStack>();
			}
			SND_countDown.Play(0);
		}
		else if (SND_countDown)
		{
			SND_countDown.Play(1);
		}
		// The icon frame is the count number. The final count (3) is drawn 1.3 times larger, and
		// each icon lives 0.85 s.
		SCR_icon countIcon = SCR_gui.CreateIcon(3, new Vector2(0f, 0f), new Vector2(0.5f, 0.5f));
		if (com == 3)
		{
			countIcon.SetScaleMult(1.3f);
		}
		countIcon.SetFrame(com);
		countIcon.SetAlphaSpeed(0.4f, 1f);
		countIcon.SetScaleSpeed(2.2f, 0.1f);
		countIcon.SetLifespan(0.85f);
	}

	private void CreateTimeTrialTable()
	{
		// Dims the scene, mutes paused sound and clears the live lap texts before drawing the
		// summary.
		SCR_gui.CreateDimmer(true);
		SCR_soundControl.SetSoundPauseSpeed(1);
		SCR_soundControl.soundPauseVol = 0f;
		for (int i = 0; i < lapText.Length; i++)
		{
			if (lapText[i])
			{
				lapText[i].Kill();
			}
		}
		SCR_text[] recordText = new SCR_text[2];
		bool isRecord = SCR_main.CheckBestTime(0, timer, true);
		// Ends as the last lap index for which CheckBestTime reports a new record, or -1 if none.
		int bestLap = -1;
		for (int j = 0; j < 3; j++)
		{
			bool isBestLap = SCR_main.CheckBestTime(1, lapTime[j], true);
			if (isBestLap)
			{
				bestLap = j;
			}
		}
		Vector2 lineOffset = new Vector2(0f, -0.065f);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		Vector2 recordOffset = new Vector2(0.27f, 0f);
		SCR_text[] labelText = new SCR_text[2];
		Vector2 textPos = new Vector2(-0.38f, 0.225f);
		labelText[0] = SCR_gui.CreateText("TIMETRIAL_LABEL_LAPTIMES", textPos, pivot, "orange", "left", 10, 100);
		labelText[0].SetScaleMult(0.6f);
		textPos += new Vector2(0f, -0.075f);
		for (int k = 0; k < lapTime.Length; k++)
		{
			// One row per lap, each 0.065 below the previous. The record label sits 0.27 to the
			// right of its row.
			SCR_gui.CreateText((k + 1).ToString() + ". " + SCR_gui.GetTimeStr(0, lapTime[k]), textPos + lineOffset * k, pivot, "white", "left", 0, 100);
			if (k == bestLap)
			{
				recordText[0] = SCR_gui.CreateText("TIMETRIAL_LABEL_NEWRECORD", textPos + lineOffset * k + recordOffset, pivot, "red", "left", 0, 100);
				recordText[0].SetGlower();
			}
		}
		textPos = new Vector2(-0.38f, -0.125f);
		labelText[1] = SCR_gui.CreateText("TIMETRIAL_LABEL_OVERALLTIME", textPos, pivot, "orange", "left", 10, 100);
		labelText[1].SetScaleMult(0.6f);
		textPos += new Vector2(0f, -0.085f);
		SCR_gui.CreateText(SCR_gui.GetTimeStr(0, timer), textPos, pivot, "white", "left", 1, 100);
		if (isRecord)
		{
			recordText[1] = SCR_gui.CreateText("TIMETRIAL_LABEL_NEWRECORD", textPos + recordOffset, pivot, "red", "left", 0, 100);
			recordText[1].SetGlower();
		}
		SCR_gui.CreateText("RESULTS_LABEL_TIMETRIALRESULTS", new Vector2(0f, -0.095f), new Vector2(0.5f, 1f), "orange", "middle", 10, 100);
	}

	private void CreateResultTable(int com)
	{
		int i = 0;
		int j = 0;
		// com 0 is grand prix race results, 1 is grand prix standings and 2 is VS results. Only
		// the results views dim the scene; the standings view runs straight after the results and
		// first adds up the points.
		if (com == 0 || com == 2)
		{
			SCR_gui.CreateDimmer(true);
			SCR_soundControl.SetSoundPauseSpeed(1);
			SCR_soundControl.soundPauseVol = 0f;
		}
		else
		{
			for (i = 0; i < vehicle.Length; i++)
			{
				// Each racer gains the points for its finishing place and adds its finish time to
				// the series total, both stored by id.
				SCR_main.gpPoints[vehicle[i].id] += SCR_main.gpPointAward[vehicle[i].place];
				SCR_main.gpTime[vehicle[i].id] += vehicle[i].finishTime;
				vehicle[i].gpPoints = SCR_main.gpPoints[vehicle[i].id];
			}
			// Re-sorts by total points. The stable sort keeps finishing order among tied racers,
			// and gpPlace then records each id's new standing.
			vehicle = (from x in vehicle
			orderby x.gpPoints descending
			select x).ToArray<SCR_vehicle>();
			for (i = 0; i < SCR_main.gpPlace.Length; i++)
			{
				SCR_main.gpPlace[vehicle[i].id] = i;
			}
		}
		string[] titles = new string[]
		{
			"RESULTS_LABEL_RESULTS",
			"RESULTS_LABEL_GRANDPRIXSTANDINGS",
			"RESULTS_LABEL_RESULTS"
		};
		SCR_gui.CreateText(titles[com], new Vector2(0f, -0.095f), new Vector2(0.5f, 1f), "orange", "middle", 10, 100);
		icon = new SCR_icon[3][];
		for (i = 0; i < icon.Length; i++)
		{
			icon[i] = new SCR_icon[vehicle.Length];
		}
		Vector2 pivot = new Vector2(0.5f, 1f);
		float headerY = -0.15f;
		float rowY = headerY - 0.07f;
		float rowSpacing = -0.0733f;
		float[] columnX = new float[]
		{
			-0.49f,
			-0.21f,
			0.17f,
			0.38f
		};
		string[] headers = new string[]
		{
			"RESULTS_LABEL_POSITION",
			"RESULTS_LABEL_PLAYER",
			"RESULTS_LABEL_TIME",
			"RESULTS_LABEL_POINTS"
		};
		int columnTotal = 4;
		string[] columnText = new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		};
		float[] columnOffset = new float[]
		{
			0f,
			0f,
			0f,
			0.05f
		};
		string[] placeNames = new string[]
		{
			"RESULTS_LABEL_PLACE_1ST",
			"RESULTS_LABEL_PLACE_2ND",
			"RESULTS_LABEL_PLACE_3RD",
			"RESULTS_LABEL_PLACE_4TH",
			"RESULTS_LABEL_PLACE_5TH",
			"RESULTS_LABEL_PLACE_6TH",
			"RESULTS_LABEL_PLACE_7TH",
			"RESULTS_LABEL_PLACE_8TH"
		};
		// Each column is one multi-line string, with a newline added before every row after the
		// first, and is drawn as a single text. Icons are placed per row at rowY + i*rowSpacing -
		// 0.03425; row 2 sits at y -0.40085.
		for (i = 0; i < vehicle.Length; i++)
		{
			if (i > 0)
			{
				for (j = 0; j < columnText.Length; j++)
				{
					columnText[j] += "\n";
				}
			}
			columnText[0] += SCR_gui.GetLocalizationText(placeNames[i]);
			columnText[1] += SCR_gui.GetLocalizationText(vehicle[i].character.chaName);
			if (com == 0)
			{
				columnText[2] += SCR_gui.GetTimeStr(0, vehicle[i].finishTime);
				columnText[3] += SCR_main.gpPointAward[i].ToString();
			}
			if (com == 1)
			{
				columnText[2] += SCR_gui.GetTimeStr(1, SCR_main.gpTime[vehicle[i].id]);
				columnText[3] += SCR_main.gpPoints[vehicle[i].id];
				// After the first race, a row whose index is below the vehicle's gpPlace field
				// gets the default marker, and one above it gets texture 1. Equal rows get none.
				if (SCR_main.gpRace > 0)
				{
					if (i < vehicle[i].gpPlace)
					{
						icon[2][i] = SCR_gui.CreateIcon(13, new Vector2(0.53f, rowY + i * rowSpacing - 0.03425f), pivot);
					}
					else if (i > vehicle[i].gpPlace)
					{
						icon[2][i] = SCR_gui.CreateIcon(13, new Vector2(0.53f, rowY + i * rowSpacing - 0.03425f), pivot);
						icon[2][i].SetTexture(1);
					}
				}
			}
			if (com == 2)
			{
				// VS drops the points column, so only three headers and columns are drawn.
				columnTotal = 3;
				columnText[2] += SCR_gui.GetTimeStr(0, vehicle[i].finishTime);
			}
			if (vehicle[i].id < SCR_main.localPlayerTotal)
			{
				icon[1][i] = SCR_gui.CreateIcon(12, new Vector2(0f, rowY + i * rowSpacing - 0.03425f), pivot);
				icon[1][i].SetFrame(vehicle[i].id);
			}
			icon[0][i] = SCR_gui.CreateIcon(11, new Vector2(-0.31f, rowY + i * rowSpacing - 0.03425f), pivot);
			icon[0][i].SetTexture(vehicle[i].character.id);
		}
		for (i = 0; i < columnTotal; i++)
		{
			SCR_gui.CreateText(headers[i], new Vector2(columnX[i], headerY), pivot, "orange", "upper left", 0, 100);
		}
		for (i = 0; i < columnTotal; i++)
		{
			SCR_gui.CreateText(columnText[i], new Vector2(columnX[i] + columnOffset[i], rowY), pivot, "white", "upper left", 0, 100);
		}
	}

	private void CreateResultTableOption(int com)
	{
		Vector2[] optionPos = new Vector2[]
		{
			new Vector2(0f, 0.107f),
			new Vector2(-0.2f, 0.13f)
		};
		// Time trial (com 3) uses the second button position and every other variant the first.
		// The button's action code is 120 plus com.
		int[] optionPosIndex = new int[]
		{
			0,
			0,
			0,
			1
		};
		SCR_input.OptionGridSetup(0, 1, 1);
		option = new SCR_icon[1];
		option[0] = SCR_input.CreateOption("GENERAL_BUTTON_CONTINUE", 0, 1, optionPos[optionPosIndex[com]], new Vector2(0.5f, 0f), 120 + com, 0, 0, 0);
		SCR_input.OptionGridInitiate(0, true);
	}

	public void FinishResultTable(int com)
	{
		int i = 0;
		// The time-trial path never builds `icon`, hence the null check.
		if (icon != null)
		{
			for (i = 0; i < icon.Length; i++)
			{
				for (int j = 0; j < icon[i].Length; j++)
				{
					if (icon[i][j])
					{
						icon[i][j].Kill();
					}
				}
			}
		}
		i = 0;
		while (i < option.Length)
		{
			option[i].Kill();
			i++;
		}
		SCR_gui.RemoveText(100);
		// Variant 0 (grand prix race results) leads to the standings table. Variants 1–3 lead to
		// scene exit.
		if (com == 0)
		{
			SetState(45);
		}
		if (com == 1 || com == 2 || com == 3)
		{
			SetState(50);
		}
	}

	private void VehicleCycle(int com)
	{
		for (int i = 0; i < vehicle.Length; i++)
		{
			if (com == 0)
			{
				vehicle[i].NewEvent(1);
			}
			if (com == 1)
			{
				vehicle[i].RaceFinish();
				// A vehicle that has not crossed the line gets an estimated time of timer plus
				// 0.02 per unit of remaining track; for example, timer 120, trackLength 1000 and
				// progress 900 give 122.
				if (vehicle[i].finishTime == 0f)
				{
					vehicle[i].finishTime = timer + (trackLength - vehicle[i].pathfinder.progress) * 0.02f;
				}
			}
		}
	}

	private void CamCycle(int com)
	{
		for (int i = 0; i < cam.Length; i++)
		{
			if (com == 0)
			{
				cam[i].DisplayPlace(true, true);
			}
			else if (com == 1)
			{
				cam[i].DisplayPlace(false, true);
			}
			else if (com == 2)
			{
				cam[i].DisplayPlace(true, false);
			}
		}
	}

	private void SetVehicleControl(int com)
	{
		for (int i = 0; i < vehicle.Length; i++)
		{
			vehicle[i].controlOn = com;
		}
	}

	public void RacerFinished(SCR_vehicle v)
	{
		// Calls after RaceOver are ignored. The fresh sort gives the finisher's index, and its
		// progress is pinned to 100000 minus that index so finishers stay ahead, in finishing
		// order, in later sorts.
		if (raceOn)
		{
			UpdateProgress();
			for (int i = 0; i < vehicle.Length; i++)
			{
				if (v == vehicle[i])
				{
					v.pathfinder.progress = 100000 - i;
				}
			}
			racerFinished[0]++;
			if (v.pControl)
			{
				if (!playerFinished)
				{
					playerFinished = true;
					// Only the first local finisher picks the music: finish_0 for places 0–2,
					// otherwise finish_1.
					if (v.place <= 2)
					{
						PlayFinishMusic(0);
					}
					else
					{
						PlayFinishMusic(1);
					}
				}
				racerFinished[1]++;
			}
			// The race ends when all local players have finished, or when all but one vehicle has.
			// In the second case, if no local player finished, the finish_1 music plays.
			if (racerFinished[1] == SCR_main.localPlayerTotal || racerFinished[0] == SCR_main.vehicleTotal - 1)
			{
				if (!playerFinished)
				{
					if (racerFinished[0] == SCR_main.vehicleTotal - 1)
					{
						PlayFinishMusic(1);
					}
					playerFinished = true;
				}
				RaceOver();
			}
		}
	}

	private void PlayFinishMusic(int com)
	{
		SCR_soundControl.PlayMusic("finish_" + com.ToString());
		// Results appear 7.35 s after finish_0 or 5.35 s after finish_1 starts.
		float[] musicWait = new float[]
		{
			7.35f,
			5.35f
		};
		StartCoroutine("FinishMusic", musicWait[com]);
	}

	private IEnumerator FinishMusic(float musicWait)
	{
		yield return new WaitForSeconds(musicWait);
		// Only grand prix and VS build their tables here. Time trial gets its table from state 31.
		if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
		{
			SetState(41);
			CreateResultTable(0);
		}
		if (SCR_main.raceMode == SCR_main.RACEMODE_VS)
		{
			SetState(41);
			CreateResultTable(2);
		}
		SCR_soundControl.PlayMusic("results");
		yield break;
	}

	public void NewLap(int newLap)
	{
		// Only the first report of a higher lap respawns the coins; repeat reports of the same lap
		// do nothing.
		if (lap < newLap)
		{
			lap = newLap;
			coinHolder.RespawnAll();
		}
	}

	public void UpdateLap(int lapIndex)
	{
		// Each lap index is recorded once, even if reported again.
		if (SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL && lapIndex > lapTimeTrial)
		{
			UnityEngine.Debug.Log(lapIndex);
			lapTimeTrial = lapIndex;
			int prevLap = lapIndex;
			// lapTime[lapIndex] first holds the total elapsed time, then has every earlier lap
			// subtracted to leave this lap's own duration; e.g. timer 95 with laps 30 and 31 gives 34.
			lapTime[lapIndex] = timer;
			while (prevLap > 0)
			{
				prevLap--;
				lapTime[lapIndex] -= lapTime[prevLap];
			}
			SCR_main.CheckBestTime(1, lapTime[lapIndex], false);
			// Lap texts stack 0.065 apart, starting at y -0.25 on the right of centre.
			Vector2 textPos = new Vector2(0.055f, -0.25f);
			Vector2 lineOffset = new Vector2(0f, -0.065f);
			lapText[lapIndex] = SCR_gui.CreateText(SCR_gui.GetTimeStr(0, lapTime[lapIndex]), textPos + lineOffset * (lap - 1), new Vector2(0f, 1f), "white", "left", 0, 100);
		}
	}

	private void RaceOver()
	{
		// Stops the timer and the sorting coroutine before VehicleCycle(1) uses `timer` to
		// estimate unfinished times.
		raceOn = false;
		StopCoroutine("ProgressCounter");
		SetState(30);
		VehicleCycle(1);
		if (timeText)
		{
			timeText.Kill();
		}
		if (SCR_input.mouseControl)
		{
			stageButton[0].Kill();
			steeringArrow[0].Kill();
			steeringArrow[1].Kill();
		}
		// Writes the race coin count back over the profile total and saves it.
		MKSingleton<MKPlayer>.Instance.Coins = coin;
		MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		progressBar.Appear(false);
	}

	private void UpdateTime()
	{
		timeText.AlterText(SCR_gui.GetTimeStr(0, timer));
	}

	private void CreateGui()
	{
		// The running timer is shown only in single-player. It is text group 5, which state 30
		// removes.
		if (SCR_main.localPlayerTotal == 1)
		{
			timeText = SCR_gui.CreateText(string.Empty, new Vector2(0f, -0.125f), new Vector2(0.5f, 1f), "yellow", "middle", 0, 5);
			UpdateTime();
		}
		progressBar.Appear(true);
		UpdateProgress();
		if (SCR_input.mouseControl)
		{
			stageButton[0].Appear(true);
			steeringArrow[0].Appear(true);
			steeringArrow[1].Appear(true);
		}
	}

	public void PausePressed(int _playerInput)
	{
		// Pausing works only after RaceStart and while pauseCD is 0. Any input can pause and
		// becomes the owner; while paused, only the owner can resume, or anyone once the owner's
		// optionReady is 2.
		if (pauseCD == 0f && pauseAllowed)
		{
			bool accepted = false;
			if (!paused)
			{
				accepted = true;
				SCR_input.playerInput = _playerInput;
			}
			else if (_playerInput == SCR_input.playerInput || SCR_input.optionReady[SCR_input.playerInput] == 2)
			{
				accepted = true;
			}
			if (accepted)
			{
				paused = !paused;
				CreatePauseMenu(paused);
				if (paused)
				{
					SCR_soundControl.soundPauseVol = 0f;
				}
				else
				{
					SCR_soundControl.soundPauseVol = 1f;
				}
			}
		}
	}

	private void CreatePauseMenu(bool com)
	{
		int i = 0;
		if (com)
		{
			// Freezing timeScale halts the race timer and every deltaTime-driven counter.
			Time.timeScale = 0f;
			SCR_gui.CreateDimmer(true);
			Vector2 optionPos = new Vector2(0f, 0.045f);
			Vector2 pivot = new Vector2(0.5f, 0.5f);
			int optionTotal = 3;
			// Mouse control gets four entries: two setting changers (control type via 5,
			// sensitivity via 4) with blank text and action -1, then retry and quit. Other input
			// gets continue, retry and quit with actions 100–102, plus a "paused" label.
			if (SCR_input.mouseControl)
			{
				optionTotal = 4;
			}
			else
			{
				MKEvent.TrackEvent(MKEvent.Race.Paused);
				SCR_gui.CreateText("RACE_LABEL_PAUSED", new Vector2(0f, 0.25f), new Vector2(0.5f, 0.5f), "orange", "middle", 11, 100);
			}
			SCR_input.OptionGridSetup(SCR_input.playerInput, 1, optionTotal);
			option = new SCR_icon[optionTotal];
			string[] optionText;
			int[] optionAction;
			int[] optionSound;
			if (SCR_input.mouseControl)
			{
				optionPos.y = 0.16f;
				optionText = new string[]
				{
					" ",
					" ",
					"GENERAL_BUTTON_RETRY",
					"GENERAL_BUTTON_QUIT"
				};
				optionAction = new int[]
				{
					-1,
					-1,
					101,
					102
				};
				optionSound = new int[]
				{
					0,
					0,
					1,
					1
				};
			}
			else
			{
				optionText = new string[]
				{
					"GENERAL_BUTTON_CONTINUE",
					"GENERAL_BUTTON_RETRY",
					"GENERAL_BUTTON_QUIT"
				};
				optionAction = new int[]
				{
					100,
					101,
					102
				};
				optionSound = new int[]
				{
					1,
					1,
					1
				};
			}
			for (i = 0; i < option.Length; i++)
			{
				option[i] = SCR_input.CreateOption(optionText[i], 0, optionSound[i], optionPos, pivot, optionAction[i], SCR_input.playerInput, 0, i);
				if (SCR_input.mouseControl)
				{
					if (i == 0)
					{
						SCR_text typeLabel = SCR_gui.CreateText("SETTINGS_CONTROL_TITLE_TYPE", optionPos + SCR_gui.optionDesOffset, pivot, "yellow", "left", 10, 100);
						typeLabel.SetScaleMult(0.7f);
						option[i].SetOptionChanger(5);
						option[i].SetFlashLimit(1);
						// The setting rows take extra vertical gaps of 0.07 and 0.035 on top of
						// the normal option spacing.
						optionPos.y -= 0.07f;
					}
					if (i == 1)
					{
						SCR_text sensitivityLabel = SCR_gui.CreateText("SETTINGS_CONTROL_TITLE_SENSITIVITY", optionPos + SCR_gui.optionDesOffset, pivot, "yellow", "left", 10, 100);
						sensitivityLabel.SetScaleMult(0.7f);
						option[i].SetOptionChanger(4);
						option[i].SetFlashLimit(1);
						optionPos.y -= 0.035f;
					}
				}
				optionPos += SCR_gui.optionSpacing[0];
			}
			SCR_input.OptionGridInitiate(SCR_input.playerInput, true);
		}
		else
		{
			Time.timeScale = 1f;
			SCR_gui.CreateDimmer(false);
			RemoveMenu();
		}
		SCR_soundControl.Paused(com);
	}

	public void RemoveMenu()
	{
		SCR_gui.RemoveText(100);
		// Also called on resume to remove the pause entries and their text group 100.
		for (int i = 0; i < option.Length; i++)
		{
			option[i].Kill();
		}
		SCR_input.OptionGridInitiate(SCR_input.playerInput, false);
	}

	public static void CreateSplash(Vector3 splashPos, int splashType)
	{
		// Keeps the hit's x and z but sets the height to 0.125 above fallLevel, the water surface.
		splashPos = new Vector3(splashPos.x, fallLevel + 0.125f, splashPos.z);
		GameObject splash = (GameObject)UnityEngine.Object.Instantiate(SCR_main.splashObj, splashPos, Quaternion.identity);
		BFDebug.NotUsed(splash);
		SND_splash.SetSoundPos(new Vector2(splashPos.x, splashPos.z));
		SND_splash.Play(splashType);
	}

	public static void CreateBash(Transform target, Vector3 contactPoint, Vector3 contactNormal, float bashSize)
	{
		// Faces the effect along the contact normal and raises it 0.5, then scales particle
		// velocities and sizes by bashSize and parents it to the target so it follows that object.
		Quaternion rotation = Quaternion.LookRotation(contactNormal);
		GameObject bash = (GameObject)UnityEngine.Object.Instantiate(SCR_main.bashObj, contactPoint, rotation);
		bash.transform.position += Vector3.up * 0.5f;
		ParticleEmitter emitter = bash.GetComponent<ParticleEmitter>();
		ParticleRenderer particleRenderer = bash.GetComponent<ParticleRenderer>();
		emitter.localVelocity *= bashSize;
		emitter.rndVelocity *= bashSize;
		emitter.minSize *= bashSize;
		emitter.maxSize *= bashSize;
		particleRenderer.velocityScale *= bashSize;
		bash.transform.parent = target.transform;
	}

	public void CollectCoin()
	{
		// The profile gains coins through its multiplier, and the race count adds the multiplier
		// too, clamped at coinLimit. For example, with a multiplier of 2, coin 99 and a limit of
		// 100, coin ends at 100.
		MKSingleton<MKPlayer>.Instance.AddCoinsUsingMultiplier(1);
		coin += MKSingleton<MKPlayer>.Instance.CoinsMultiplier;
		if (coin > SCR_main.coinLimit)
		{
			coin = SCR_main.coinLimit;
		}
		coinCD = 1.5f;
		SCR_gui.UpdateCoins(coin);
		SCR_gui.ShowCoin(true);
	}
}
