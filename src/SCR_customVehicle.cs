/*
 * Runs the kart customisation screen, which shows a slowly orbiting 3D preview of the selected
 * kart with stat bars, and menus to cycle kart, tire and accessory, buy parts the player lacks,
 * upgrade owned parts, name the kart and change its colour. Each kart slot's choices live in
 * static arrays indexed by vCurrent, and Initiate must allocate them before Awake runs. Every
 * screen change goes through NewMenu. NewMenu tears down widgets via FinishMenu and sets a state.
 * UpdateState acts on that state after a delay or a finished fade, by calling CreateMenu for the
 * background (com 0) and then the foreground (com 1).
 */
using UnityEngine;

public class SCR_customVehicle : MonoBehaviour
{
	/// <summary>
	/// Camera distance as [current, target]; UpdateCam eases the first toward the second.
	/// </summary>
	private float[] camZ = new float[2];
	private float camRotSpeed = 13.0f;
	private float camRotDefault = 206.0f;
	/// <summary>
	/// Camera pivot targets: [0] for the main edit view, [1] for the upgrade screen.
	/// </summary>
	private Vector3[] camPosDefault = new Vector3[2] { new Vector3(0, 0.2f, 0), new Vector3(0, -0.1f, 0) };
	[HideInInspector]
	private SCR_shop _Shop;

	/// <summary>
	/// Created on first read when nothing was assigned, so every use of Shop has an instance.
	/// </summary>
	public SCR_shop Shop
	{
		get
		{
			if (null == _Shop)
			{
				_Shop = SCR_gui.CreateShop();
			}
			return _Shop;
		}
		set
		{
			_Shop = value;
		}
	}

	public Texture[] partIconTex;
	public static int[] vHull;
	public static int[] vTire;
	public static int[] vAccessory;
	public static int[] vColour;
	/// <summary>
	/// Last owned tire and accessory per kart slot. Only owned choices are written here, and
	/// SaveVehicle copies these back over vTire and vAccessory.
	/// </summary>
	private static int[] vTirePrevious;
	private static int[] vAccessoryPrevious;
	/// <summary>
	/// Upgrade levels of the current kart's hull, tire and accessory, indexed by category, as
	/// returned by GetLevel.
	/// </summary>
	private static int[] vLevel;
	public static string vNameCurrent;
	private int upgradeCost;
	private SCR_statBar[] statBar;
	private SCR_icon[] icon;
	private bool camOn;
	private Transform[] cam;
	private float camRotCurrent;
	private Vector3 camPosTarget;
	private int vCurrent;
	private SCR_text kartNameText;
	private SCR_text[] partNameText;
	private GameObject displaySurface;
	private string partName = string.Empty;
	private int partType;
	/// <summary>
	/// menuType: 10 main edit screen, 15 name entry, 20 to 24 upgrade screen for category
	/// menuType-20.
	/// </summary>
	private int menuType = 10;
	/// <summary>
	/// state 0 idle; 10 builds the foreground after 0.3 s; 20 waits for the fade and then rebuilds
	/// the background; 30 returns to the main menu 1.2 s after an upgrade.
	/// </summary>
	private int state = 10;
	/// <summary>
	/// Y positions of the three part rows; a category value is used directly as the row index here
	/// and in UpdateTypeText.
	/// </summary>
	private float[] menuY = new float[3] { 0.275f, -0.25f, -0.375f };
	private SCR_icon[] option;
	private SCR_fader fader;
	private SCR_vehicle vehicle;
	private float stateCounter;
	private bool kartLayoutOn;

	void Awake()
	{
		vCurrent = MKTaggedSingleton<MKGameData>.Instance.ChosenVehicleId;

		// Needs Initiate to have run first, since vHull and the Previous arrays are static and
		// allocated only there.
		for (int n = 0; n < vHull.Length; n++)
		{
			vTirePrevious[n] = vTire[n];
			vAccessoryPrevious[n] = vAccessory[n];
		}

		cam = new Transform[3];
		cam[0] = GameObject.Find("vCam").transform;
		cam[1] = cam[0].transform.Find("cam");
		cam[2] = GameObject.Find("skyCam").transform;

		SCR_gui.CreateFade(0);
		SCR_gui.CreateGuiCam(0);
		SCR_soundControl.PlayMusic("editVehicle");
		SCR_menu.BackgroundSetup();
		SCR_menu.CreateMenuBar(true);
		CreateMenu(0, 10);
	}

	/// <summary>
	/// Sizes every per-kart array to kartOrder's length and gives each slot the hull at the same
	/// position in kartOrder. Tires, accessories and colours start at 0. vLevel is not allocated
	/// here; GetLevel supplies it later.
	/// </summary>
	public static void Initiate()
	{
		int n = 0;
		int total = SCR_partData.kartOrder.Length;
		vHull = new int[total];
		vTire = new int[total];
		vAccessory = new int[total];
		vColour = new int[total];
		vTirePrevious = new int[total];
		vAccessoryPrevious = new int[total];

		n = 0;
		while (n < total)
		{
			vHull[n] = SCR_partData.kartOrder[n];
			n++;
		}
	}

	private void CreateKartEditLayout()
	{
		// The flag keeps repeated background builds from duplicating the display surface, stat
		// bars and vehicle. The state-20 path and ReturnFromShop clear it to force a rebuild.
		if (!kartLayoutOn)
		{
			camOn = true;
			camPosTarget = camPosDefault[0];
			cam[0].transform.position = camPosTarget;
			camRotCurrent = camRotDefault;
			// Starts at distance 1 so the camera visibly pulls back toward 4.7.
			camZ = new float[] { 1.0f, 4.7f };
			statBar = SCR_menu.CreateStatBar(2, new Vector2(0.22f, 0.025f), new Vector2(0.5f, 0.5f));
			displaySurface = Instantiate(SCR_gui.stationaryObj[0], Vector3.zero, Quaternion.identity) as GameObject;
			vLevel = GetLevel(vCurrent);
			UpdateVehicle();
			UpdateStatBar(0);
			kartLayoutOn = true;
		}
	}

	void Update()
	{
		// State 0 means nothing is pending, so the state timer does not advance.
		if (state > 0)
		{
			UpdateState();
		}

		if (camOn)
		{
			UpdateCam();
		}
	}

	private void UpdateState()
	{
		stateCounter += Time.deltaTime;

		if (state == 10 && stateCounter >= 0.3f)
		{
			CreateMenu(1, menuType);
			SetState(0);
		}

		// Once the fade covers the screen, the 3D layout is removed and the background rebuilt for
		// the new menuType. The foreground then follows through state 10.
		if (state == 20 && fader.fadeFinished)
		{
			kartLayoutOn = false;
			fader.FadeOut();
			camOn = false;

			if (displaySurface)
			{
				SCR_main.DestroyObj(displaySurface);
			}

			if (vehicle)
			{
				vehicle.Remove();
			}

			CreateMenu(0, menuType);
			SetState(10);
		}

		// Ends the upgrade animation: the camera goes back to the main view and the main edit
		// screen is rebuilt.
		if (state == 30 && stateCounter >= 1.2f)
		{
			camPosTarget = camPosDefault[0];
			CreateMenu(1, 10);
			SetState(0);
		}
	}

	private void SetState(int com)
	{
		state = com;
		stateCounter = 0;
	}

	private void UpdateCam()
	{
		// A Lerp factor of deltaTime*5 closes a fixed share of the gap each frame, so the zoom
		// slows as it nears the target.
		camZ[0] = Mathf.Lerp(camZ[0], camZ[1], Time.deltaTime * 5);
		cam[1].transform.localPosition = new Vector3(1, 0, -camZ[0]);
		cam[0].transform.localEulerAngles = new Vector3(19.4f, camRotCurrent, 0);
		// At 13 degrees per second a full orbit takes about 27.7 s; subtracting 360 keeps the
		// angle bounded.
		camRotCurrent += camRotSpeed * Time.deltaTime;
		if (camRotCurrent >= 360)
		{
			camRotCurrent -= 360;
		}
		cam[0].transform.position = Vector3.Lerp(cam[0].transform.position, camPosTarget, Time.deltaTime * 5);
	}

	private void UpdateVehicle()
	{
		// The preview vehicle is rebuilt from scratch on every change of part, colour or level.
		if (vehicle)
		{
			vehicle.Remove();
		}

		vehicle = SCR_main.CreateVehicle(-1, vHull[vCurrent], vTire[vCurrent], vAccessory[vCurrent], vLevel, vColour[vCurrent], Vector3.zero, Quaternion.identity);
		vehicle.StartUpMenu(2);
	}

	/// <summary>
	/// showFuture is category+1, with 0 meaning current levels only. For example, 2 raises the
	/// copy's level[1] by one, previewing the next upgrade without touching vLevel.
	/// </summary>
	private void UpdateStatBar(int showFuture)
	{
		int n = 0;
		int[] level = new int[vLevel.Length];
		while (n < level.Length)
		{
			level[n] = vLevel[n];
			n++;
		}

		if (showFuture > 0)
		{
			level[showFuture - 1]++;
		}

		int[] stat = SCR_main.GetStats(vHull[vCurrent], vTire[vCurrent], vAccessory[vCurrent], level);
		SCR_menu.UpdateStatBar(stat, statBar);
	}

	private void UpdateStatBonus(int com)
	{
		// -1 yields five zeros, clearing the bonus display; 0, 1 and 2 take the stat table of the
		// current hull, tire or accessory.
		int[] bonus = new int[0];

		if (com == -1)
		{
			bonus = new int[5];
		}

		if (com == 0)
		{
			bonus = SCR_partData.GetStatsKart(1, vHull[vCurrent]);
		}

		if (com == 1)
		{
			bonus = SCR_partData.GetStatsTire(1, vTire[vCurrent]);
		}

		if (com == 2)
		{
			bonus = SCR_partData.GetStatsAccessory(1, vAccessory[vCurrent]);
		}

		for (int n = 0; n < statBar.Length; n++)
		{
			statBar[n].SetStatBonus(bonus[n]);
		}
	}

	public void SetVehicle(int com)
	{
		vCurrent = com;
	}

	private void CreateMenu(int com, int mType)
	{
		menuType = mType;
		int n = 0;
		int m = 0;
		Vector2 anchor = new Vector2(0.5f, 0.5f);

		if (com == 0)// background
		{
			// The main and upgrade screens show the 3D kart with skyCam off. Other types show the
			// curve background with skyCam on, and clear kartLayoutOn so the next kart screen
			// rebuilds its layout.
			if (mType == 10 || mType >= 20)
			{
				CreateKartEditLayout();
				SCR_menu.DisplayCurve(false);
				cam[2].camera.enabled = false;
			}
			else
			{
				SCR_menu.DisplayCurve(true);
				cam[2].camera.enabled = true;
				kartLayoutOn = false;
			}
		}

		if (com == 1)// foreground
		{
			if (mType == 10)
			{
				SetVehicle(vCurrent);
				icon = new SCR_icon[3];

				SCR_input.OptionGridSetup(0, 3, 4);
				// Option slots: 0 back; 1 to 6 the left and right arrows of the three rows; 7 to 9
				// each row's buy or upgrade button, filled by UpdateTypeText; 10 a hidden option.
				option = new SCR_icon[11];
				option[0] = SCR_input.CreateOption(null, 2, 3, SCR_menu.backButtonPos, SCR_menu.backButtonAnchor, 50, 0, 0, 0);
				option[0].AddIcon(0);
				option[0].isBackButton = true;

				float x = -0.275f;
				float arrowX = 0.3f;
				// mult places the left arrow 0.3 left of x and the right one 0.3 right: at -0.575
				// and 0.025.
				int[] mult = new int[2] { -1, 1 };
				int[] leftArrowSlot = new int[3] { 1, 3, 5 };
				int[] arrowAction = new int[3] { 0, 30, 32 };
				// Entries 0 to 2 hold each row's part name; entries 3 to 5 hold each row's level
				// label at the right.
				partNameText = new SCR_text[6];
				n = 0;
				while (n < 3)
				{
					partNameText[n] = SCR_gui.CreateText(string.Empty, new Vector2(x, menuY[n]), anchor, "yellow", "middle", 1, 100);
					partNameText[n + 3] = SCR_gui.CreateText(string.Empty, new Vector2(0.35f, menuY[n]), anchor, "white", "right", 0, 100);

					m = 0;
					while (m < 2)
					{
						// Arrow index: row n uses leftArrowSlot[n] for the left arrow and
						// leftArrowSlot[n]+1 for the right, so row 2 gets 5 and 6.
						int arrowSlot = leftArrowSlot[n] + m;
						// Row n gets action arrowAction[n] on the left and one more on the right;
						// row 1, for example, gets 30 and 31.
						option[arrowSlot] = SCR_input.CreateOption(null, 6, 0, new Vector2(x + arrowX * mult[m], menuY[n]), anchor, arrowAction[n] + m, 0, m, n + 1);
						// For the left arrow mult is -1, giving it a negative horizontal scale
						// relative to the right arrow.
						option[arrowSlot].scaleBase[0] *= mult[m] * 0.7f;
						option[arrowSlot].scaleBase[1] *= 0.575f;
						option[arrowSlot].SetFlashLimit(1);
						option[arrowSlot].isArrow = true;
						m++;
					}

					icon[n] = SCR_gui.CreateIcon(15, new Vector2(0, menuY[n]), anchor);
					icon[n].scaleBase[1] = 12.5f;
					icon[n].alphaMult = 0.75f;
					icon[n].SetScale();
					n++;
				}

				option[10] = SCR_input.CreateOption(null, 4, 0, new Vector2(-0.23f, 0), anchor, 51, 0, 0, 2);
				option[10].isArrow = true;
				option[10].SetScaleMult(1.75f);
				option[10].SetFlashLimit(1);
				option[10].renderer.enabled = false;

				SCR_input.OptionGridInitiate(0, true);

				// vLevel and rows 1 and 2 are filled first. The kart row follows, and its
				// ownership check sets the locks on arrow slots 3 to 6, which exist by now.
				UpdatePartLevel();
				UpdateTypeText(SCR_partData.CATEGORY_KART);
				UpdateStatBonus(-1);

				SCR_gui.CreateText("MENU_TITLE_MYKART", SCR_menu.titlePos, SCR_menu.titleAnchor, "yellow", "middle", 1, 100);
			}

			if (mType == 15)
			{
				Vector2 iconPos = new Vector2(-0.4f, 0.245f);
				icon = new SCR_icon[1];
				icon[0] = SCR_gui.CreateIcon(15, new Vector2(0, iconPos.y), new Vector2(0.5f, 0.5f));

				SCR_gui.CreateText("ENTER KART NAME", SCR_menu.titlePos, SCR_menu.titleAnchor, "yellow", "middle", 1, 100);

				kartNameText = SCR_gui.CreateText(string.Empty, iconPos, new Vector2(0.5f, 0.5f), "orange", "left", 3, 150);
				kartNameText.gameObject.AddComponent<SCR_editableText>();
				kartNameText.GetComponent<SCR_editableText>().StartUp(vNameCurrent);

				if (!SCR_input.mouseControl)
				{
					SCR_text confirmHint = SCR_gui.CreateText("Press ENTER to confirm", iconPos + new Vector2(0, -0.215f), new Vector2(0.5f, 0.5f), "yellow", "left", 1, 100);
					confirmHint.SetGlower();
				}
			}

			if (mType >= 20 && mType < 25)
			{
				SCR_input.OptionGridSetup(0, 2, 2);
				option = new SCR_icon[3];
				option[0] = SCR_input.CreateOption(null, 2, 3, SCR_menu.backButtonPos, new Vector2(0.5f, 0), 5, 0, 0, 1);
				option[0].AddIcon(0);
				option[0].isBackButton = true;

				// The upgrade branch covers menuType 20 to 24, and partType is menuType-20.
				partType = mType - 20;
				partName = string.Empty;
				int current = 0;
				if (partType == SCR_partData.CATEGORY_KART)
				{
					current = vHull[vCurrent];
				}
				else if (partType == SCR_partData.CATEGORY_TIRE)
				{
					current = vTire[vCurrent];
				}
				else if (partType == SCR_partData.CATEGORY_ACCESSORY)
				{
					current = vAccessory[vCurrent];
				}

				partName = SCR_partData.GetPartName(0, partType, current);
				string[] text = new string[3];
				// The label names the level reached after this upgrade. For example, vLevel 1
				// gives lvl 2 and MYKART_LABEL_LEVEL_3, or LEVEL_5 for an accessory.
				int lvl = vLevel[partType] + 1;
				text[2] = GetLevelStr(lvl, partType);
				text[0] = SCR_gui.GetLocalizationText("MYKART_UPGRADE_0") + " " + SCR_gui.GetLocalizationText(partName);
				text[1] = SCR_gui.GetLocalizationText("MYKART_UPGRADE_1") + " " + SCR_gui.GetLocalizationText(text[2]) + SCR_gui.GetLocalizationText("MYKART_UPGRADE_2");
				SCR_gui.CreateText(text[0], new Vector2(-0.55f, -0.15f), anchor, "yellow", "left", 1, 100);
				SCR_gui.CreateText(text[1], new Vector2(-0.55f, -0.24f), anchor, "yellow", "left", 1, 100);

				// An upgrade costs a quarter of the part's price; a price of 1000 costs 250. The
				// confirm button is locked while coins fall short.
				upgradeCost = (int)Mathf.Round(SCR_partData.partCost[partType][current] * 0.25f);

				icon = new SCR_icon[1];
				icon[0] = SCR_gui.CreateIcon(16, new Vector2(-0.46f, -0.35f), anchor);
				SCR_gui.CreateText(upgradeCost.ToString(), new Vector2(-0.365f, -0.35f), anchor, "orange", "left", 10, 100);

				option[1] = SCR_input.CreateOption(null, 4, 2, new Vector2(0.475f, -0.345f), anchor, 7, 0, 0, 0);
				option[1].AddIcon(14);

				if (MKSingleton<MKPlayer>.Instance.Coins < upgradeCost)
				{
					option[1].SetLock(2);
				}

				option[2] = SCR_input.CreateOption(null, 4, 3, new Vector2(0.2f, -0.345f), anchor, 8, 0, 1, 0);
				option[2].AddIcon(15);

				UpdateStatBonus(partType);
				// Previews the stats this category would have after the upgrade.
				UpdateStatBar(partType + 1);
			}
		}
	}

	/// <summary>
	/// Maps a level to a label key. 0 and anything outside 1 to 4 keep LEVEL_1. An accessory at 2
	/// reads LEVEL_5, matching the accessory cap of 2 in UpdateTypeText.
	/// </summary>
	private string GetLevelStr(int lvl, int partType)
	{
		string text = "MYKART_LABEL_LEVEL_1";

		if (lvl == 1)
		{
			text = "MYKART_LABEL_LEVEL_2";
		}
		else if (lvl == 2)
		{
			text = "MYKART_LABEL_LEVEL_3";

			if (partType == SCR_partData.CATEGORY_ACCESSORY)
			{
				text = "MYKART_LABEL_LEVEL_5";
			}
		}
		else if (lvl == 3)
		{
			text = "MYKART_LABEL_LEVEL_4";
		}
		else if (lvl == 4)
		{
			text = "MYKART_LABEL_LEVEL_5";
		}

		return text;
	}

	/// <summary>
	/// Refreshes vLevel and rows 1 and 2; callers refresh row 0 themselves.
	/// </summary>
	private void UpdatePartLevel()
	{
		vLevel = GetLevel(vCurrent);

		for (int n = 1; n < 3; n++)
		{
			UpdateTypeText(n);
		}
	}

	public void NameConfirmed()
	{
		NewMenu(10);
		SCR_soundControl.PlayMenuSound(1);
	}

	/// <summary>
	/// Reverts each kart slot to its last owned tire and accessory before saving preferences.
	/// Unowned parts that were only previewed leave the in-memory selection.
	/// </summary>
	public void SaveVehicle()
	{
		for (int n = 0; n < vHull.Length; n++)
		{
			vTire[n] = vTirePrevious[n];
			vAccessory[n] = vAccessoryPrevious[n];
		}

		MKSingleton<MKPlayerPreferences>.Instance.Save();
	}

	public void NewMenu(int com)
	{
		FinishMenu(com);
		bool fade = true;

		// menuType still holds the old screen here. Entering an upgrade screen, or returning from
		// one to the main screen, keeps the 3D layout and skips the fade; other changes fade and
		// rebuild through state 20.
		if (com >= 20 || (com == 10 && menuType >= 20))
		{
			fade = false;
		}

		if (!fade)
		{
			SetState(10);
		}
		else
		{
			SetState(20);
			// The stat bars go before the fade, since state 20 builds a fresh layout.
			if (statBar != null)
			{
				for (int n = 0; n < statBar.Length; n++)
				{
					statBar[n].Kill();
				}
			}

			fader = SCR_gui.CreateFade(10);
		}

		// Set only after the fade test, which needs the previous value.
		menuType = com;
	}

	public void FinishMenu(int com)
	{
		int n = 0;
		SCR_input.RemoveSwipeOption();

		n = 0;
		while (n < option.Length)
		{
			if (option[n])
			{
				option[n].Kill();
			}
			n++;
		}

		// Only -1 and 0 also remove the 3D layout. UpgradeConfirm passes 1, which keeps the
		// vehicle and stat bars.
		if (com == -1 || com == 0)
		{
			if (statBar != null)
			{
				n = 0;
				while (n < statBar.Length)
				{
					statBar[n].Kill();
					n++;
				}
			}

			vehicle.Remove();

			if (displaySurface)
			{
				SCR_main.DestroyObj(displaySurface);
			}
		}

		if (icon != null)
		{
			n = 0;
			while (n < icon.Length)
			{
				if (icon[n])
				{
					icon[n].Kill();
				}
				n++;
			}
		}

		n = 0;
		while (n < 3)
		{
			// Only the main screen's 11-slot array passes this test; the 3-slot upgrade array
			// fails it. Buy options in slots 7 to 9 are released only on the main screen.
			if (option.Length >= n + 6)
			{
				if (option[n + 7])
				{
					SCR_menu.RemoveBuyOption(n, option[n + 7], true);
				}
			}
			n++;
		}

		if (kartNameText)
		{
			kartNameText.Kill();
		}

		// Removes in one call every text created with last argument 100. kartNameText was created
		// with 150, so it is killed separately above.
		SCR_gui.RemoveText(100);
	}

	public void ChangeVehicle(int dir)
	{
		vCurrent += dir;
		// Wraps over the number of kart entries in PartsOwned; with 5 entries, 4+1 gives 0 and 0-1
		// gives 4.
		int max = MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART].Length;
		if (vCurrent >= max)
		{
			vCurrent = 0;
		}
		if (vCurrent < 0)
		{
			vCurrent = max - 1;
		}

		// Unowned karts can be browsed, but only owned ones become the chosen vehicle and get
		// saved.
		if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][SCR_partData.kartOrder[vCurrent]] == 1)
		{
			MKTaggedSingleton<MKGameData>.Instance.ChosenVehicleId = vCurrent;
			MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		}

		// With dir 0 only the ownership check and save run; nothing is redrawn.
		if (dir != 0)
		{
			UpdatePartLevel();
			UpdateVehicle();
			UpdateTypeText(SCR_partData.CATEGORY_KART);
			UpdateStatBar(0);
		}
	}

	public void ChangeTire(int dir)
	{
		int n = 0;
		int[] tireOrder = SCR_partData.tireOrder;

		// Finds the current tire's position in tireOrder; if it is absent, n stays 0 and stepping
		// starts from the first entry.
		for (int t = 0; t < tireOrder.Length; t++)
		{
			if (vTire[vCurrent] == tireOrder[t])
			{
				n = t;
			}
		}

		n += dir;

		if (n >= tireOrder.Length)
		{
			n = 0;
		}
		if (n < 0)
		{
			n = tireOrder.Length - 1;
		}

		vTire[vCurrent] = tireOrder[n];

		// Only save if the tire is owned
		if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_TIRE][vTire[vCurrent]] == 1)
		{
			// Recording it here makes SaveVehicle keep this tire instead of reverting it.
			vTirePrevious[vCurrent] = vTire[vCurrent];
			MKSingleton<MKPlayerPreferences>.Instance.Save();
		}

		// vLevel is refreshed even when dir is 0.
		vLevel = GetLevel(vCurrent);
		if (dir != 0)
		{
			UpdateStatBar(0);
			UpdateVehicle();
			UpdateTypeText(SCR_partData.CATEGORY_TIRE);
		}
	}

	public void ChangeAccessory(int dir)
	{
		int n = 0;
		int[] accessoryOrder = SCR_partData.accessoryOrder;

		// Same lookup and wrap as ChangeTire, over accessoryOrder.
		for (int a = 0; a < accessoryOrder.Length; a++)
		{
			if (vAccessory[vCurrent] == accessoryOrder[a])
			{
				n = a;
			}
		}

		n += dir;

		if (n >= accessoryOrder.Length)
		{
			n = 0;
		}
		if (n < 0)
		{
			n = accessoryOrder.Length - 1;
		}

		vAccessory[vCurrent] = accessoryOrder[n];

		// Only save if the accessory is owned
		if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_ACCESSORY][vAccessory[vCurrent]] == 1)
		{
			vAccessoryPrevious[vCurrent] = vAccessory[vCurrent];
			MKSingleton<MKPlayerPreferences>.Instance.Save();
		}

		if (dir != 0)
		{
			// Unlike ChangeTire, vLevel is refreshed here only when dir is nonzero.
			vLevel = GetLevel(vCurrent);
			UpdateStatBar(0);
			UpdateVehicle();
			UpdateTypeText(SCR_partData.CATEGORY_ACCESSORY);
		}
	}

	private void UpdateTypeText(int com)
	{
		int part = 0;
		// Slot 7+com holds the row's buy or upgrade button; levelTextIndex is the row's level
		// label.
		int buyOptionSlot = 7 + com;
		int levelTextIndex = com + 3;
		bool showUpgrade = true;

		// The old button is removed first, so each refresh leaves at most one per row.
		if (option[buyOptionSlot])
		{
			SCR_menu.RemoveBuyOption(com, option[buyOptionSlot], true);
			option[buyOptionSlot].Kill();
			option[buyOptionSlot] = null;
		}

		if (com == SCR_partData.CATEGORY_KART)
		{
			part = vHull[vCurrent];
		}

		if (com == SCR_partData.CATEGORY_TIRE)
		{
			part = vTire[vCurrent];
		}

		if (com == SCR_partData.CATEGORY_ACCESSORY)
		{
			part = vAccessory[vCurrent];
		}

		partNameText[com].AlterText(SCR_gui.GetLocalizationText(SCR_partData.GetPartName(0, com, part)));

		// No upgrade button for an empty accessory, nor for tires or accessories while the current
		// kart is unowned.
		if (com == SCR_partData.CATEGORY_ACCESSORY && part == SCR_partData.ACCESSORY_NONE)
		{
			showUpgrade = false;
		}

		if (com == SCR_partData.CATEGORY_TIRE || com == SCR_partData.CATEGORY_ACCESSORY)
		{
			if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][vHull[vCurrent]] == 0)
			{
				showUpgrade = false;
			}
		}

		if (com == SCR_partData.CATEGORY_KART)
		{
			bool owned = true;
			if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][part] == 0)
			{
				owned = false;
			}
			// Slots 3 to 6 are the arrows of rows 1 and 2. They lock while the kart is unowned;
			// the kart arrows in slots 1 and 2 stay usable.
			for (int arrowSlot = 3; arrowSlot <= 6; arrowSlot++)
			{
				if (owned)
				{
					option[arrowSlot].SetLock(0);
				}
				else
				{
					option[arrowSlot].SetLock(2);
				}
			}
		}

		if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[com][part] == 1)
		{
			partNameText[levelTextIndex].AlterText(GetLevelStr(vLevel[com], com));
			partNameText[com].SetColour("yellow");

			// Levels cap at 4, and at 2 for accessories.
			int maxLvl = 4;
			if (com == SCR_partData.CATEGORY_ACCESSORY)
			{
				maxLvl = 2;
			}

			// At the cap the level label stays and no button is made.
			if (vLevel[com] < maxLvl)
			{
				if (showUpgrade)
				{
					option[buyOptionSlot] = SCR_input.CreateOption(null, 2, 2, new Vector2(0.5f, menuY[com]), new Vector2(0.5f, 0.5f), 10 + com, 0, 0, 0);

					option[buyOptionSlot].AddIcon(13);
					option[buyOptionSlot].icon.scaleBase = new float[2] { 8.5f, 8.5f };
					option[buyOptionSlot].icon.iconOffset = new float[2];
					option[buyOptionSlot].icon.UpdatePos(option[buyOptionSlot]);
				}
				else
				{
					partNameText[levelTextIndex].AlterText(string.Empty);
				}
			}
		}
		else
		{
			partNameText[levelTextIndex].AlterText(string.Empty);
			partNameText[com].SetColour("red");
			option[buyOptionSlot] = SCR_input.CreateOption(string.Empty, 0, 1, new Vector2(0.36f, menuY[com]), new Vector2(0.5f, 0.5f), 5, 0, 1, com + 1);
			// The buy id is com*100+100+part; row 1 with part 3 gives 203. The price is the part's
			// entry in partCost.
			SCR_menu.SetBuyOption(com, option[buyOptionSlot], com * 100 + 100 + part, SCR_partData.partCost[com][part]);
		}
	}

	public void PartCategorySelected(int com)
	{
		// 100+com is at least 20, so NewMenu switches without a fade.
		NewMenu(100 + com);
	}

	public static int GetVehicleTotal()
	{
		// Counts the kart entries in PartsOwned marked 1.
		int ownedTotal = 0;
		for (int n = 0; n < MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART].Length; n++)
		{
			if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][n] == 1)
			{
				ownedTotal++;
			}
		}

		return ownedTotal;
	}

	public void GotoUpgradeScreen(int com)
	{
		// Lowers the camera target. The upgrade menu is at least 20, so NewMenu keeps the 3D
		// layout while the upgrade screen is built.
		camPosTarget = camPosDefault[1];
		NewMenu(com + 20);
	}

	public void UpgradeScreenFinish()
	{
		// Returning from an upgrade screen to 10 also skips the fade, since menuType is still 20
		// or more.
		camPosTarget = camPosDefault[0];
		UpdateStatBar(0);
		NewMenu(10);
	}

	public void UpgradeConfirm()
	{
		GetComponent<SCR_sound>().Play(0);
		// Clears the upgrade screen's widgets but keeps the vehicle and stat bars for the rebuilt
		// preview.
		FinishMenu(1);
		string text = SCR_gui.GetLocalizationText(partName) + " " + SCR_gui.GetLocalizationText("MYKART_UPGRADE_UPGRADED");
		SCR_text upgradedText = SCR_gui.CreateText(text, new Vector2(0, -0.33f), new Vector2(0.5f, 0.5f), "yellow", "middle", 2, 100);
		upgradedText.SetLifespan(1.0f);
		upgradedText.ScaleSetup(5.0f, 1.0f, 5.0f);
		MKSingleton<MKPlayer>.Instance.UseCoins(upgradeCost);
		SCR_gui.UpdateCoins();
		int lv = 0;

		// partType, set by the upgrade branch of CreateMenu, picks which persistent level is
		// raised.
		if (partType == SCR_partData.CATEGORY_KART)
		{
			MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_KART][vHull[vCurrent]]++;
			lv = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_KART][vHull[vCurrent]];
		}
		if (partType == SCR_partData.CATEGORY_TIRE)
		{
			MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_TIRE][vTire[vCurrent]]++;
			lv = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_TIRE][vTire[vCurrent]];
		}
		if (partType == SCR_partData.CATEGORY_ACCESSORY)
		{
			MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_ACCESSORY][vAccessory[vCurrent]]++;
			lv = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_ACCESSORY][vAccessory[vCurrent]];
		}

		string itemName = "Upgrade of part " + partName + " lv. " + lv;
		MKEvent.TrackEvent(MKEvent.Store.CoinsPurchase(itemName));

		// After saving, the preview vehicle and bars show the new level. State 30 restores the
		// camera and main menu 1.2 s later.
		vLevel = GetLevel(vCurrent);
		MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		UpdateVehicle();
		UpdateStatBar(0);
		SetState(30);
	}

	/// <summary>
	/// Reads the persistent levels of the hull, tire and accessory chosen in a kart slot, returned
	/// in an array indexed by category.
	/// </summary>
	public static int[] GetLevel(int kart)
	{
		int[] level = new int[3];
		level[SCR_partData.CATEGORY_KART] = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_KART][vHull[kart]];
		level[SCR_partData.CATEGORY_TIRE] = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_TIRE][vTire[kart]];
		level[SCR_partData.CATEGORY_ACCESSORY] = MKTaggedSingleton<MKGameData>.Instance.PartsLevels[SCR_partData.CATEGORY_ACCESSORY][vAccessory[kart]];
		return level;
	}

	public void BuyPart(int itemCategory, int itemCurrent)
	{
		Shop.PrepareToOpen();
		Shop.itemCategory = itemCategory;
		Shop.itemCurrent = itemCurrent;
		Shop.itemCategoryFocus = itemCategory;
		Shop.itemCurrentFocus = itemCurrent;
		// Removes the 3D layout while the shop is shown; ReturnFromShop rebuilds it.
		FinishMenu (0);
		Shop.DisplayItem();
	}

	public void ReturnFromShop(bool purchaseSuccess)
	{
		if (purchaseSuccess)
		{
			// A successful tire or accessory purchase makes the current selection the last owned
			// one.
			if (Shop.itemCategoryFocus == SCR_shop.CATEGORY_TIRES)
			{
				vTirePrevious[vCurrent] = vTire[vCurrent];
			}

			if (Shop.itemCategoryFocus == SCR_shop.CATEGORY_ACCESSORY)
			{
				vAccessoryPrevious[vCurrent] = vAccessory[vCurrent];
			}
		}

		// Clearing the flag forces CreateKartEditLayout to rebuild what BuyPart removed.
		kartLayoutOn = false;
		CreateMenu(0, menuType);
		SetState(10);
	}

	public void BuyCoins()
	{
		bool allowCoinBuy = true;
		int fromMenu = Shop.menuType;

		// Coin buying is refused when the shop's menuType is 4 or 1000.
		if (fromMenu == 4 || fromMenu == 1000)
		{
			allowCoinBuy = false;
		}

		if (allowCoinBuy)
		{
			Shop.PrepareToOpen();
			FinishMenu (0);
			Shop.BuyCoins();
		}
	}

	public void ChangeColour()
	{
		// Cycles through the current vehicle's colours, read before UpdateVehicle replaces it;
		// with colourTotal 4, index 3 wraps to 0.
		vColour[vCurrent]++;
		if (vColour[vCurrent] >= vehicle.GetComponent<SCR_vehicleSetup>().colourTotal)
		{
			vColour[vCurrent] = 0;
		}

		UpdateVehicle();
		UpdateStatBar(0);
	}

	void Start()
	{
		// Reading Shop creates one if none was assigned, before it is initialised.
		Shop.Initialize();
	}
}
