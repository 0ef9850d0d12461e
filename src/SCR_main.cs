/*
 * Keeps race-wide settings and loaded assets in static fields for other scripts to read, and runs
 * the game's startup and scene changes. Awake fills the opponent tables and loads physics
 * materials, effect, item, character and vehicle-part prefabs and textures from Resources. It then
 * starts the sibling sound, GUI and input components, loads saved data, applies the difficulty and
 * loads the first scene. Most static arrays stay null until that Awake has run. For later scene
 * changes, a caller sets gotoScene and calls FadeOut; Update waits for the fader to finish and
 * then calls NewScene. Static helpers assemble vehicles, combine part stats, record best times and
 * set difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_main : MonoBehaviour {
	
	/*-----------------Image Effects----------------*/
	public bool imageEffectsOn;
	/// <summary>
	/// Static copy of imageEffectsOn, set in Awake, so code without a reference to this component
	/// can read it.
	/// </summary>
	public static bool eOn;
	
	/*---------------------------Global Variables-----------------------*/
	public string initialScene;
	/// <summary>
	/// Scene name that NewScene loads; Awake starts it at initialScene, and FadeOut does not change
	/// it.
	/// </summary>
	public static string gotoScene;
	
	/// <summary>
	/// FadeOut sets fader and fading together, and Update only dereferences fader while fading is
	/// true.
	/// </summary>
	private static SCR_fader fader;
	private static bool fading = false;
	
	/// <summary>
	/// Index 0 holds the vehicle material and index 1 the track surface material, in the order
	/// Awake loads them.
	/// </summary>
	public static PhysicMaterial[] physicsMat;
	
	public static float counterMult = .1f;
	
	//Player Information
	public static string[] characterStr = {	"raptorJesus",
									"troll",
									"courageWolf",
									"businessCat",
									"cthulhu"
								};

	/// <summary>
	/// The first five entries are 0–4, the same count as characterStr; the other five are -1.
	/// </summary>
	public static int[] characterSlot = {0, 1, 2, 3, 4, -1, -1, -1, -1, -1};
	public static int localPlayerTotal = 1;
	/// <summary>
	/// Awake overrides this with 6; it sizes the grand prix arrays and is passed to
	/// SCR_itemHandler.ChanceSetup.
	/// </summary>
	public static int vehicleTotal = 8;
	
	//Race Scene
	public static int track = 0;
	public static int trackTotal = 3;
	/// <summary>
	/// One lap count per track, indexed by track.
	/// </summary>
	public static int[] trackLapTotal = {3, 3, 3};

	public static int difficulty = 0;
	/// <summary>
	/// ChangeDifficulty cycles only EASY to HARD; FIRSTPLAY is set in Awake during the tutorial,
	/// and SetDifficulty gives it the same zero levels as EASY.
	/// </summary>
	public static int DIFFICULTY_EASY = 0, DIFFICULTY_NORMAL = 1, DIFFICULTY_HARD = 2, DIFFICULTY_FIRSTPLAY = 3;
	public static int raceMode = 1;
	public static int RACEMODE_GRANDPRIX = 0, RACEMODE_VS = 1, RACEMODE_TIMETRIAL = 2;
	
	/// <summary>
	/// Both are allocated with vehicleTotal entries by InitiateGrandPrix.
	/// </summary>
	public static int[]gpPoints, gpPlace;
	/// <summary>
	/// Awake replaces this with six awards, matching its vehicleTotal of 6.
	/// </summary>
	public static int[] gpPointAward = {10, 8, 6, 4, 3, 2, 1, 0};
	public static int gpRace = 0;
	public static float[] gpTime;
	
	public static int coinLimit = 99999;
	public static int coinDisplayLimit = 99999;
	
	/// <summary>
	/// Eight opponent rows of three values each; Awake fills opData and opColour with fixed values,
	/// and SetDifficulty writes every opLevel row.
	/// </summary>
	public static int[][] opData;
	public static int[][] opLevel;
	public static int[] opColour;

	public static bool messageOn = false;
	
	//Character and vehicle:
	//pCharacter - id of character for player
	public static int[] pCharacter;
	//pVehicle - id of vehicle for player
	public static int[] pVehicle;
	
	//Items
	public static string[] itemName;
	
	public static GameObject[] characterObj;
	
	public static GameObject[] hullObj;
	public static GameObject[] tireObj;
	public static GameObject[] accessoryObj;

	public static Texture[] characterTex;
	public static Texture[] tireTex;
	
	//Holder
	public static GameObject navObj;

	public static GameObject[] itemHeldObj;
	public static GameObject[] itemObj;
	public static Texture[] itemTex;

	public static GameObject driftDustObj;
	public static GameObject driftSparkObj;
	public static GameObject exhaustFlameObj;
	public static GameObject impactObj;
	public static GameObject impactLolObj;
	public static GameObject itemUseObj;
	public static GameObject bashObj;
	public static GameObject nitroFlameObj;
	public static GameObject splashObj;
	public static GameObject groundImpactObj;
	public static GameObject speedLineObj;
	public static GameObject[] itemCollectObj;
	public static GameObject splatObj;

	public static Texture driftSparkTex;
	public static Texture[] exhaustFlameTex;
	public static Texture speedLineTex;
	public static Texture[] colourTex;

	/// <summary>
	/// Maps track 0, 1 and 2 to the same keys Awake stores in SCR_courseData.courseName; any other
	/// track asserts and returns null.
	/// </summary>
	public static string TrackName
	{
		get
		{
			switch (track)
			{
			case 0:
				return "GENERAL_COURSE_GRASSY";
			case 1:
				return "GENERAL_COURSE_FOOD";
			case 2:
				return "GENERAL_COURSE_SPACE";
			default:
				BFDebug.Assert(false);
				return null;
			}
		}
	}

	/// <summary>
	/// Awake sets targetFrameRate to 60 again later.
	/// </summary>
	void InitializeFrameRateForAndroid()
	{
		counterMult = 0.1f;
		Application.targetFrameRate = 60;
	}
	/// <summary>
	/// The order of steps matters: SCR_partData.Initiate runs before the hull, tire and accessory
	/// arrays are sized from its order arrays, and opLevel exists before SetDifficulty writes into
	/// it.
	/// </summary>
	void Awake(){
		BFDebug.Log("Awake of MAIN");
		// Enable Image Effects Depending on Option in Game
		eOn = imageEffectsOn;
		
		gotoScene = initialScene;
		SCR_partData.Initiate();
		
		// Overrides the field initializers, so the six-place award table and six vehicles hold
		// from here on.
		vehicleTotal = 6;
		gpPointAward = new int[]{10, 8, 6, 4, 2, 0};
		InitializeFrameRateForAndroid();
		
		opData = new int[8][];
		
		opData[0] = new int[]{ 0, 0, 0 };
		opData[1] = new int[]{ 1, 1, 1 };
		opData[2] = new int[]{ 2, 2, 0 };
		opData[3] = new int[]{ 3, 0, 2 };
		opData[4] = new int[]{ 0, 1, 0 };
		opData[5] = new int[]{ 1, 2, 3 };
		opData[6] = new int[]{ 2, 0, 0 };
		opData[7] = new int[]{ 3, 1, 3 };
		
		opLevel = new int[8][];
		// Every opponent level starts at zero until SetDifficulty runs below.
		for(int i = 0; i < opLevel.Length; i++)
		{
			opLevel[i] = new int[3] {0, 0, 0};
		}
		
		//Color
		opColour = new int[]{ 1, 0, 2, 0, 1, 2, 1, 0 };

		/*-----------Carry over sceenes------------*/
		
		//Physics
		string locString = "Physics/PHY_";
		physicsMat = new PhysicMaterial[2] {	Resources.Load(locString + "vehicle", typeof(PhysicMaterial))as PhysicMaterial,
										Resources.Load(locString + "trackSurface", typeof(PhysicMaterial))as PhysicMaterial
									};
		
		//Holder
		navObj = Resources.Load("Objects/Vehicle/OBJ_nav", typeof(GameObject)) as GameObject;
		
		//Effects
		string effectObjLocation = "Objects/Effect/OBJ_";
		driftDustObj = Resources.Load(effectObjLocation + "driftDust", typeof(GameObject)) as GameObject;
		driftSparkObj = Resources.Load(effectObjLocation + "driftSpark", typeof(GameObject)) as GameObject;
		exhaustFlameObj = Resources.Load(effectObjLocation + "exhaustFlame", typeof(GameObject)) as GameObject;
		splashObj = Resources.Load(effectObjLocation + "splash", typeof(GameObject)) as GameObject;
		groundImpactObj = Resources.Load(effectObjLocation + "groundImpact", typeof(GameObject)) as GameObject;
		speedLineObj = Resources.Load(effectObjLocation + "speedLine", typeof(GameObject)) as GameObject;
		
		impactObj = Resources.Load(effectObjLocation + "impact", typeof(GameObject)) as GameObject;
		impactLolObj = Resources.Load(effectObjLocation + "impactLol", typeof(GameObject)) as GameObject;
		itemUseObj = Resources.Load(effectObjLocation + "itemUse", typeof(GameObject)) as GameObject;
		bashObj = Resources.Load(effectObjLocation + "bash", typeof(GameObject)) as GameObject;
		splatObj = Resources.Load(effectObjLocation + "splat", typeof(GameObject)) as GameObject;
		
		nitroFlameObj = Resources.Load(effectObjLocation + "nitroFlame", typeof(GameObject)) as GameObject;
		
		// Two variants of the item-collect effect.
		itemCollectObj = new GameObject[]{	Resources.Load(effectObjLocation + "itemCollect_0", typeof(GameObject)) as GameObject,
									Resources.Load(effectObjLocation + "itemCollect_1", typeof(GameObject)) as GameObject
									};
		
		//Texture
		string effectTexLocation = "Textures/Effect/";
		driftSparkTex = Resources.Load(effectTexLocation + "SPR_driftSpark", typeof(Texture)) as Texture;
		
		// Loads TEX_exhaustFlame_0 to TEX_exhaustFlame_2.
		exhaustFlameTex = new Texture[3];
		for(int i = 0; i < exhaustFlameTex.Length; i++)
		{
			exhaustFlameTex[i] = Resources.Load(effectTexLocation + "TEX_exhaustFlame_" + i, typeof(Texture)) as Texture;
		}
		
		speedLineTex = Resources.Load(effectTexLocation + "TEX_speedLine", typeof(Texture)) as Texture;
		
		string colourTexLocation = "Textures/Gui/Colour/TEX_";
		colourTex = new Texture[]{	Resources.Load(colourTexLocation + "white", typeof(Texture)) as Texture,
								Resources.Load(colourTexLocation + "red", typeof(Texture)) as Texture
								};

		/*--------------------Item----------------------*/
		string[] itemNam = { "sadFrog", "lolFace", "popTart", "noobTube" };
		string[] itemLoc = { "Objects/Item/OBJ_item_",
						"Objects/ItemHeld/OBJ_held_",
						"Textures/Item/TEX_" 
						};
		
		// The three arrays share indices, so itemObj[i], itemHeldObj[i] and itemTex[i] all come
		// from the same item name.
		itemObj = new GameObject[itemNam.Length];
		itemHeldObj = new GameObject[itemNam.Length];
		itemTex = new Texture[itemNam.Length];

		for(int i = 0; i < itemNam.Length; i++)
		{
			itemObj[i] = Resources.Load(itemLoc[0] + itemNam[i], typeof(GameObject)) as GameObject;
			itemHeldObj[i] = Resources.Load(itemLoc[1] + itemNam[i], typeof(GameObject)) as GameObject;
			itemTex[i] = Resources.Load(itemLoc[2] + itemNam[i], typeof(Texture)) as Texture;
		}

		/////////////
		// Character ObjectPart
		/////////////

		string characterLoc = "Objects/Character/";
		characterObj = new GameObject[characterStr.Length];
		for (int i=0; i < characterObj.Length; i++)
		{
			// Each character lives in its own folder, e.g. "troll" loads
			// "Objects/Character/troll/OBJ_troll".
			characterObj[i] = Resources.Load(characterLoc + characterStr[i] + "/OBJ_" + characterStr[i], typeof(GameObject)) as GameObject;
		}




		string vehicleKartLocation = "Objects/Vehicle/Hull/OBJ_hull_";
		// Hull prefabs are named by index, OBJ_hull_0 up to one less than the length of
		// SCR_partData.kartOrder.
		int kartTotal = SCR_partData.kartOrder.Length;
		hullObj = new GameObject[kartTotal];
		for (int i=0; i < hullObj.Length; i++)
		{
			hullObj[i] = Resources.Load(vehicleKartLocation + i, typeof(GameObject)) as GameObject;
		}
		
		///////////
		// Tire ObjectPart
		///////////

		
		string tireLocation = "Objects/Vehicle/Tire/OBJ_tire_";
		tireObj = new GameObject[SCR_partData.tireOrder.Length];
		for (int i=0; i < tireObj.Length; i++)
		{
			tireObj[i] = Resources.Load(tireLocation + i, typeof(GameObject)) as GameObject;
		}
		
		/////////////
		// Accessory ObjectPart
		/////////////
		
		string accessoryLocation = "Objects/Vehicle/Accessory/ACC_";
		// Index 0, "none", is skipped, so accessoryObj[0] stays null. accessoryNam needs at least
		// as many entries as SCR_partData.accessoryOrder.
		string[] accessoryNam = {	"none",
								"glideWing",
								"leFaceFace",
								"dashWing"
							};
		accessoryObj = new GameObject[SCR_partData.accessoryOrder.Length];
		for (int i=0; i < accessoryObj.Length; i++)
		{
			if(i > 0)
			{
				accessoryObj[i] = Resources.Load(accessoryLocation + accessoryNam[i], typeof(GameObject)) as GameObject;
			}
		}





		/////////////
		// Character Texture
		/////////////
		
		string characterTexLoc = "Textures/Character/TEX_";
		characterTex = new Texture[characterStr.Length];
		for(int i = 0; i < characterTex.Length; i++)
		{
			characterTex[i] = Resources.Load(characterTexLoc + characterStr[i], typeof(Texture)) as Texture;
		}
		
		
		////////////////
		// Tire Texture
		////////////////
		
		string tireTexLocation = "Textures/Vehicle/Tire/TEX_tire_";
		
		// Sized from tireObj so each tire texture shares its index with the tire prefab.
		tireTex = new Texture[tireObj.Length];
		for(int i = 0; i < tireTex.Length; i++)
		{
			tireTex[i] = Resources.Load(tireTexLocation + i, typeof(Texture)) as Texture;
		}

		/*-----------------Final Set Up-------------------*/
		pCharacter = new int[4];
		// Four entries, one per local player slot.
		pVehicle = new int[4];
		
		SCR_itemHandler.ChanceSetup(vehicleTotal);
		SCR_input.tiltSensitivity = 1;
		// SCR_soundControl, SCR_gui and SCR_input must sit on this same GameObject, or
		// GetComponent returns null here.
		GetComponent<SCR_soundControl>().StartUp();
		GetComponent<SCR_gui>().StartUp();
		GetComponent<SCR_input>().StartUp();
		SCR_customVehicle.Initiate();
		// Keeps this object, with its Update fade polling, alive across Application.LoadLevel.
		DontDestroyOnLoad(transform.gameObject);
		
		Application.targetFrameRate = 60;
		
		// Sized for the three courses, indexed by the SCR_courseData course constants.
		SCR_courseData.courseName = new string[3];
		SCR_courseData.courseName[SCR_courseData.COURSE_GRASSY] = "GENERAL_COURSE_GRASSY";
		SCR_courseData.courseName[SCR_courseData.COURSE_FOOD] = "GENERAL_COURSE_FOOD";
		SCR_courseData.courseName[SCR_courseData.COURSE_SPACE] = "GENERAL_COURSE_SPACE";
		
		//Read Game Data
		MKTaggedSingleton<MKGameDataSaver>.Instance.Load();
		MKSingleton<MKPlayerPreferences>.Instance.Load();
		
		// While the first-race tutorial step is pending, the menu opens on the first-play page and
		// the first-play difficulty is used.
		if (MKSingleton<MKPlayer>.Instance.IsOnTutorialStep(MKPlayer.CONST_TUTORIAL_STATE_1ST_RACE))
		{
			SCR_menu.menuReady = (int)MKGUI.MENU_PAGE.FIRST_PLAY;
			difficulty = DIFFICULTY_FIRSTPLAY;
		}
		// SetDifficulty also saves player preferences, so this writes preferences during startup.
		SetDifficulty(difficulty);
		NewScene();
	}
	
	/// <summary>
	/// Angle in degrees from startPos to targetPos, within -180 to 180; e.g. (0,0) to (0,1) gives
	/// 90.
	/// </summary>
	public static float GetAngle(Vector2 startPos, Vector2 targetPos)
	{
		return Mathf.Atan2(targetPos.y - startPos.y, targetPos.x - startPos.x)*Mathf.Rad2Deg;
	}
	
	/// <summary>
	/// Distance from point to the nearest point on the segment, not the infinite line, because
	/// ProjectPointLine clamps.
	/// </summary>
	public static float DistancePointLine (Vector3 point, Vector3 lineStart, Vector3 lineEnd) {
		return Vector3.Magnitude (ProjectPointLine(point, lineStart, lineEnd) - point);
	}
	
	/// <summary>
	/// Projects onto the segment and clamps. E.g. a segment from (0,0,0) to (10,0,0) with point
	/// (15,3,0) gives dot 15, clamped to 10, returning (10,0,0). A segment shorter than 0.000001
	/// skips normalizing and returns about lineStart.
	/// </summary>
	public static Vector3 ProjectPointLine (Vector3 point, Vector3 lineStart, Vector3 lineEnd) {
		Vector3 relativePoint = point - lineStart;
		Vector3 lineDirection = lineEnd - lineStart;
		float length = lineDirection.magnitude;
		Vector3 normalizedLineDirection = lineDirection;
		if (length > .000001f)
			normalizedLineDirection /= length;
	 
		float dot = Vector3.Dot(normalizedLineDirection, relativePoint);
		dot = Mathf.Clamp(dot, 0.0F, length);
	 
		return lineStart + normalizedLineDirection * dot;
	}
	
	/// <summary>
	/// Static wrapper so static-only callers can reach Object.Destroy.
	/// </summary>
	public static void DestroyObj(GameObject objToDestroy)
	{
		Destroy(objToDestroy);
	}
	
	/// <summary>
	/// The visual parts are built as children of a holder at the origin, and a separate "vehicle"
	/// object receives the components. The holder is not parented to it, only given the same pose,
	/// and its transform is handed to SCR_vehicle.StartUp. A negative chaType omits the character.
	/// The accessory is only passed on as an index.
	/// </summary>
	public static SCR_vehicle CreateVehicle(int chaType, int hullType, int tireType, int accessoryType, int[] partLevel, int colour, Vector3 pos, Quaternion rot)
	{
		//Holder
		GameObject holderObj = new GameObject("vehicle");
		
		/////////
		// 캐릭터
		/////////
		if (chaType >= 0)
		{
			GameObject characterPartObj = Instantiate(characterObj[chaType], Vector3.zero, Quaternion.identity) as GameObject;
			characterPartObj.transform.parent = holderObj.transform;
			characterPartObj.name = "character";
		}
		
		//Karts
		GameObject kartPartObj = Instantiate(hullObj[hullType], Vector3.zero, Quaternion.identity) as GameObject;
		kartPartObj.transform.parent = holderObj.transform;
		kartPartObj.name = "hull";
		
		//Tire
		GameObject tirePartObj = Instantiate(tireObj[tireType], Vector3.zero, Quaternion.identity) as GameObject;
		tirePartObj.transform.parent = holderObj.transform;
		tirePartObj.name = "tires";
		
		////////////
		// VEHICLE
		////////////
		GameObject vehicleObj = new GameObject("vehicle");
		vehicleObj.transform.position = pos;
		vehicleObj.transform.rotation = rot;
		
		//Copy Position and Rotation of Holder to object "vehicle"
		holderObj.transform.position = vehicleObj.transform.position;
		holderObj.transform.rotation = vehicleObj.transform.rotation;
		
		//Vehicle Setup
		vehicleObj.AddComponent<SCR_vehicleSetup>();
		// SCR_vehicleSetup is added and started before SCR_vehicle.
		vehicleObj.GetComponent<SCR_vehicleSetup>().StartUp(hullType);
		
		//Vehicle
		vehicleObj.AddComponent<SCR_vehicle>();
		SCR_vehicle vehicle = vehicleObj.GetComponent<SCR_vehicle>();
		vehicle.StartUp(holderObj.transform, hullType, tireType, accessoryType, partLevel, colour);
		
		return vehicle;
	}
	
	/// <summary>
	/// Each of five stats is the sum over hull, tire and accessory of base + level × per-level
	/// bonus, then clamped to 1–100. partLevel[0], [1] and [2] are the hull, tire and accessory
	/// levels. E.g. kart 20+2×3, tire 10+1×2 and accessory 5+0×4 give 26+12+5 = 43.
	/// </summary>
	public static int[] GetStats(int hullType, int tireType, int accessoryType, int[] partLevel)
	{
		int[] vaStats = new int[5];
		
		//Bonus
		int[] kartBaseBonus = SCR_partData.GetStatsKart(0, hullType);
		int[] kartBonus = SCR_partData.GetStatsKart(1, hullType);
		
		int[] tireBaseBonus = SCR_partData.GetStatsTire(0, tireType);
		int[] tireBonus = SCR_partData.GetStatsTire(1, tireType);
		
		int[] accessoryBaseBonus = SCR_partData.GetStatsAccessory(0, accessoryType);
		int[] accessoryBonus = SCR_partData.GetStatsAccessory(1, accessoryType);
		
		for(int i = 0; i < vaStats.Length; i++)
		{
			vaStats[i] = kartBaseBonus[i] + partLevel[0]*kartBonus[i] + (tireBaseBonus[i] + partLevel[1]*tireBonus[i])
					+ (accessoryBaseBonus[i] + partLevel[2]*accessoryBonus[i]);
			
			vaStats[i] = Mathf.Clamp(vaStats[i], 1, 100);
		}
		
		//Final
		return vaStats;
	}
	
	/// <summary>
	/// Offsets com by 10 for SCR_gui.CreateFade; the scene change is deferred until Update sees
	/// fadeFinished.
	/// </summary>
	public static void FadeOut(int com)
	{
		fader = SCR_gui.CreateFade(com + 10);
		fading = true;
	}
	
	/// <summary>
	/// Resets timeScale to 1 so a paused time scale does not carry into the new scene, then clears
	/// input and sound pause state.
	/// </summary>
	void NewScene()
	{
		Time.timeScale = 1;
		Application.LoadLevel(gotoScene);
		GetComponent<SCR_input>().NewScene(0);
		GetComponent<SCR_input>().shop = null;
		SCR_input.iconPressed = false;
		SCR_soundControl.SetSoundPauseSpeed(0);
		SCR_soundControl.soundPauseVol = 1;
	}
	
	void Update()
	{
		if (fading && fader.fadeFinished)
		{
			NewScene();
			fading = false;
		}
	}
	
	//Race Scene Functions
	public static void InitiateGrandPrix()
	{
		// Starts the grand prix on the grassy course with fresh arrays. The start places are
		// reversed, so with vehicleTotal 6, gpPlace becomes {5,4,3,2,1,0}.
		track = SCR_courseData.COURSE_GRASSY;
		gpRace = 0;
		gpPoints = new int[vehicleTotal];
		gpPlace = new int[vehicleTotal];
		gpTime = new float[vehicleTotal];
		
		int startPlace = vehicleTotal - 1;
		
		for(int j = 0; j < vehicleTotal; j++)
		{
			gpPlace[j] = startPlace;
			startPlace--;
		}
	}
	
	public static string[][] GetVehicleSettingStr()
	{
		// One row per kart index with four keys; e.g. row 2 gives "vHull_2", "vTire_2",
		// "vAccessory_2" and "vColour_2".
		string[][] strReturn = new string[SCR_partData.kartOrder.Length][];
		string[] catNam = {"vHull_", "vTire_", "vAccessory_", "vColour_"};

		for(int i = 0; i < strReturn.Length; i++)
		{
			strReturn[i] = new string[catNam.Length];
			for(int h = 0; h < strReturn[i].Length; h++)
			{
				strReturn[i][h] = catNam[h] + i;
			}
		}

		return strReturn;
	}

	public static bool CheckBestTime(int com, float timer, bool updateTime)
	{
		// com 0 uses full-race times and any other value uses lap times, for the current track.
		// timer is added to the stored records and the list is sorted ascending. It counts as a
		// record if it sorts first, which includes a tie. On update, the fastest
		// CONST_NUMBER_OF_TIME_RECORDS entries are kept. E.g. {60,70,80} with 65 sorts to
		// {60,65,70,80}: no record, and {60,65,70} is saved.
		bool newRecord = false;
		List <float> recordVal = new List<float>();
		
		for(int i = 0; i < MKDefaults.CONST_NUMBER_OF_TIME_RECORDS; i++)
		{
			if(com == 0)
			{
				recordVal.Add(MKTaggedSingleton<MKGameData>.Instance.BestTimes[track][i]);
			}
			else
			{
				recordVal.Add(MKTaggedSingleton<MKGameData>.Instance.BestLapTimes[track][i]);
			}
		}
		
		recordVal.Add(timer);
		recordVal.Sort();
		
		if(recordVal[0] == timer)
		{
			newRecord = true;
		}
		
		if(updateTime)
		{
			for(int i = 0; i < MKDefaults.CONST_NUMBER_OF_TIME_RECORDS; i++)
			{
				if (com == 0)
				{
					MKTaggedSingleton<MKGameData>.Instance.BestTimes[track][i] = recordVal[i];
				}
				else
				{
					MKTaggedSingleton<MKGameData>.Instance.BestLapTimes[track][i] = recordVal[i];
				}
			}
			MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		}
		
		return newRecord;
	}
	
	public static void SetDifficulty(int com)
	{
		// EASY and any value other than NORMAL or HARD leave both levels at 0. NORMAL gives 2 and
		// 1, and HARD gives 4 and 2. Requires opLevel, which Awake allocates.
		int cpuLevel = 0;
		int aiLevel = 0;
		
		if(com == DIFFICULTY_NORMAL)
		{
			cpuLevel = 2;
			aiLevel = 1;
		}
		if(com == DIFFICULTY_HARD)
		{
			cpuLevel = 4;
			aiLevel = 2;
		}
		
		for(int i = 0; i < opLevel.Length; i++)
		{
			// Columns 0 and 1 get cpuLevel and column 2 gets aiLevel, for all eight opponents.
			opLevel[i][0] = cpuLevel;
			opLevel[i][1] = cpuLevel;
			opLevel[i][2] = aiLevel;
		}
		
		difficulty = com;
		MKSingleton<MKPlayerPreferences>.Instance.Save();
	}
	
	public static void ChangeDifficulty()
	{
		// Cycles 0→1→2→0. From FIRSTPLAY (3) it goes to 4, which exceeds HARD, so it returns to
		// EASY.
		difficulty++;
		if(difficulty > DIFFICULTY_HARD)
		{
			difficulty = DIFFICULTY_EASY;
		}
		SetDifficulty(difficulty);
	}
}
