/*
 * Builds each menu page from a numeric page type and moves between pages on timed steps. It also
 * handles multiplayer joining, character and vehicle selection, time trial records and trips to
 * the shop. Awake lays out the background and layout for the starting page. The state machine in
 * Update then builds that page's options 0.3 seconds later. NewMenu tears the current page down
 * with FinishMenu and repeats the same two steps. The static option array and player 0's option
 * grid in SCR_input are shared between pages. When every player confirms a character or vehicle,
 * the state switches to 15 or 20, which moves on to vehicle select or race setup.
 */
using UnityEngine;

public class SCR_menu : MonoBehaviour
{
	/// <summary>
	/// Found on the object tagged "Main" in InitializeComponents. It reads join presses in
	/// UpdateInputListen and triggers option action 18 when a grand prix starts.
	/// </summary>
	private SCR_input input; //Input_Script
    
	/// <summary>
	/// Drives UpdateState: 10 builds page contents after 0.3 s, 15 opens page 60 after 0.55 s, 20
	/// branches on race mode after 0.55 s, and 0 means nothing is pending. Starting at 10 means the
	/// first page's options appear on that delay after Awake.
	/// </summary>
	private int state = 10;
    /// <summary>
    /// Backing field for the Shop property, which fills it on first read.
    /// </summary>
    [HideInInspector] private SCR_shop _Shop;
    private float stateCounter; //Countsdown to the next state
	/// <summary>
	/// Starts at -1 so the first NewMenuLayout call always differs from it and builds a layout.
	/// </summary>
	private int menuLayout = -1; //The style of the background pic
    /// <summary>
    /// The page number given to CreateMenu. Values handled there are 0, 1, 2, 3, 4, 6, 10, 11, 20,
    /// 30, 50, 60 and the FIRST_PLAY page.
    /// </summary>
    private int menuType; //the currently active menu
    /// <summary>
    /// Read once and reset in InitializeComponents and ReturnFromShop. The Buy methods set it to
    /// menuType just before the shop opens.
    /// </summary>
    public static int menuReady = 0; //used to remember which menu to open when returning from the shop

	/// <summary>
	/// Reallocated by every page and killed entry by entry in FinishMenu. Slots that a page leaves
	/// empty stay null, and FinishMenu skips them.
	/// </summary>
	private static SCR_icon[] option; //Options (Single Player, MultiPlayer, Option, Back)
    /// <summary>
    /// Created at most once while it is non-null. CreateNitroButton(false) kills it and sets it
    /// back to null.
    /// </summary>
    private static SCR_icon nitroButton;
    public static SCR_icon[] menuBar;
    public static SCR_icon[] menuGradient;
    public static SCR_menuCurve menuCurve;
	/// <summary>
	/// Holds the course highlight icons on the time trial page and the character portraits on
	/// character select. SetSelectedCourse expects the three course icons.
	/// </summary>
	private SCR_icon[] icon; //Selection Icons for chosing coruse, etc
	
	//Title Settings
	public static Vector2 titlePos = new Vector2(0f, -0.09f); //Title's Posisition
	public static Vector2 titleAnchor = new Vector2(0.5f, 1f); //Title's Anchor
	
	//Back Button Settings
	public static Vector2 backButtonPos = new Vector2(0.175f, -0.09f); //Back Button Posisition
    public static Vector2 backButtonAnchor = new Vector2(0f, 1f); //Back Button Anchor
	
	//MenuLayout 0 Settings
	private Vector2[] oLayoutPos = new Vector2[1] {new Vector2(0f, 0.225f)}; //Positions of title and 1st option
	private Vector2[] oLayoutAnchor = new Vector2[1] {new Vector2(0.5f, 0.5f)}; //Optioons' Anchor
	
	public static bool cSelectOn = false; //Character Select is Active
	/// <summary>
	/// On page 10 it holds four players by three frame icons. On character select it holds one
	/// option per player per character slot.
	/// </summary>
	private SCR_icon[][] cSelect = null; //Character Selection boxes for the different players
	private SCR_camSelect[] camSelect; //Camera that hold the select character
	private SCR_text[] confirmText; //The P1 P2 ... that appears ontop of the character
    /// <summary>
    /// Three fixed slots, indexed by the com argument of SetBuyOption and RemoveBuyOption. The same
    /// slot is reused while it stays non-null.
    /// </summary>
    private static SCR_icon[] buyIcon = new SCR_icon[3];
    private SCR_text chaQuoteText;
    private static SCR_text[] buyText = new SCR_text[3];
	/// <summary>
	/// Maps a grid row and column to a character slot value. UpdateCamSelect reads it with player
	/// cursors, so its shape must match the option grid's character rows.
	/// </summary>
	private int[][] cGrid;
	/// <summary>
	/// Raised and lowered by CharacterSelected and VehicleSelected. When it reaches
	/// localPlayerTotal, input is disabled and the state advances.
	/// </summary>
	private int readyCount;
	/// <summary>
	/// One colour per player index 0 to 3, written into colourArray[0] of that player's selection
	/// boxes.
	/// </summary>
	private Color[] cSelectColour = new Color[4] {new Color(0.07f, 0.553f, 0.749f, 0f), new Color(0.898f, 0.212f, 0.3098f, 0f), new Color(0.176f, 0.604f, 0.18f, 0f), new Color(0.714f, 0.533f, 0.067f, 1f)};
	
	public static bool vSelectOn = false; //Vehicle Select is active
	private SCR_text vehicleText; //Text showing the checosen vehicle
	/// <summary>
	/// A position within SCR_partData.kartOrder, one per player, seeded from the saved
	/// ChosenVehicleId.
	/// </summary>
	private int[] vCurrent; //checks each player's currently chosen vehicle
	/// <summary>
	/// Index [0] is used with one local player and [1] with more. VehicleSelected subtracts element
	/// [1] of the chosen pair from the confirm text position.
	/// </summary>
	private Vector2[][] vSelectAdjust; //Camera select's vehicle position used to make room for option voxes
	/// <summary>
	/// One array of five bars per player. CreateVehicleSelect builds only index 0.
	/// </summary>
	private SCR_statBar[][] statBar; //Stat bar for the different layouts
	
	//Input Listening Setting
	private int inputListening; //Counter to check if there is someone currently exercising the grab function
	
	/// <summary>
	/// Created lazily through SCR_gui.CreateShop on first read. Start and the Buy methods reach the
	/// shop only through this property.
	/// </summary>
	public SCR_shop Shop
	{
		get
		{
			if(_Shop == null)
			{
				_Shop = SCR_gui.CreateShop();
			}
			return _Shop;
		}
		set { _Shop = value; }
	}
	private SCR_firstPlay firstPlay;

	

//Awake
	private void InitializeComponents()
	{
        // Order matters here. The background and the layout for the returning page are built at
        // once through CreateMenu(0, ...). The page's options follow from Update when state 10
        // times out. menuReady is used and then cleared, so a later load starts at page 0 unless
        // it is set again.
        input = GameObject.FindWithTag("Main").GetComponent<SCR_input>();
		// Pairs of offsets for the single-player and multiplayer vehicle select. Only element [1]
		// of each pair is read, in VehicleSelected.
		vSelectAdjust = new Vector2[2][];
		vSelectAdjust[0] = new Vector2[2] {new Vector2(0f, 0f), new Vector2(0.6f, 0.025f)};
		vSelectAdjust[1] = new Vector2[2] {new Vector2(-0.05f, 0f), new Vector2(0.235f, 0f)};
        SCR_gui.CreateGuiCam(0);
		BackgroundSetup();
        menuType = menuReady;
		CreateMenu(0, menuType);
        menuReady = 0;
        SCR_gui.CreateFade(0);
        SCR_soundControl.PlayMusic("menu");
	}
    void Awake()
    {
        InitializeComponents();
    }

//Set up the backgrounds
    public static void BackgroundSetup()
    {
        // Two gradient icons at x = -0.68 and +0.68. Negating scaleBase[0] on the second one
        // mirrors it horizontally, and SetScale applies the change.
        menuGradient = new SCR_icon[2]{SCR_gui.CreateIcon(2, new Vector2(-0.68f, 0f), new Vector2(0.5f, 0.5f)), SCR_gui.CreateIcon(2, new Vector2(0.68f, 0f), new Vector2(0.5f, 0.5f))};
        menuGradient[1].scaleBase[0] *= -1f;
        menuGradient[1].SetScale();

        // Instantiates the curve prefab at the origin and keeps its component for DisplayCurve.
        // BackgroundSetup therefore has to run before DisplayCurve.
        GameObject o = Instantiate(SCR_gui.menuCurveObj, Vector3.zero, Quaternion.identity) as GameObject;
        menuCurve = o.GetComponent<SCR_menuCurve>();
    }

    public static void DisplayCurve(bool com)
    {
        menuCurve.DisplayOn(com);
    }

//Update
	private void Update()
	{
		// Skipping UpdateState while the state is 0 keeps stateCounter from growing between
		// transitions.
		if(state > 0)
		{
			UpdateState();
		}
		if(inputListening > 0)
		{
			UpdateInputListen();
		}
	}
	/// <summary>
	/// stateCounter holds the time since the last SetState, and each branch checks its own
	/// threshold. For example, at 60 fps state 10 passes 0.3 s after about 18 frames, builds the
	/// options and drops to 0. State 15 calls NewMenu(60), which sets state 10, so vehicle select
	/// gets its options 0.3 s later. State 20 fires a grand prix directly, but sends VS to course
	/// page 30 and time trial to page 6.
	/// </summary>
	private void UpdateState()
	{
		stateCounter += Time.deltaTime;
		if(state == 10 && stateCounter >= 0.3f)
		{
			CreateMenu(1, menuType);
			SetState(0);
		}
		if (state == 15 && stateCounter >= 0.55f)
        {
            NewMenu(60);
        }
		if(state == 20 && stateCounter >= 0.55f)
		{
			if(SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
			{
				SetState(0);
				input.OptionAction(18);
			}
			else if(SCR_main.raceMode == SCR_main.RACEMODE_VS)
			{
				NewMenu(30);
			}
			else if(SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL)
			{
				NewMenu(6);
			}
		}
	}
	/// <summary>
	/// Resets the counter so every state's delay is measured from the moment it is entered.
	/// </summary>
	private void SetState(int com)
	{
		state = com;
		stateCounter = 0;
	}
	/// <summary>
	/// Runs only when player 0's option readiness is 2, and ignores a negative row from
	/// InputListen. A row already held by one of the first inputListening slots is rejected, so one
	/// device cannot join twice. Each new row is stored in the next slot, and localPlayerTotal
	/// follows the join count.
	/// </summary>
	private void UpdateInputListen()
	{
		if(SCR_input.optionReady[0] == 2)
		{
			int inputRow = input.InputListen();
			if(inputRow >= 0)
			{
				bool isNewInput = true;
				for(int i = 0; i < inputListening; i++)
				{
					if(inputRow == SCR_input.inputSlot[i])
					{
						isNewInput = false;
					}
				}
				if(isNewInput)
				{
					// When the second player joins (the count is still 1 here), the OK button on
					// page 10 switches to option changer 0 with action 16.
					if(inputListening == 1)
					{
						option[0].SetOptionChanger(0);
						option[0].SetFlashLimit(3);
						option[0].SetAction(16);
					}
				   
					SCR_soundControl.PlayMenuSound(2);
					// The "P" label for this slot is removed and the two hidden frames of its box
					// are revived, showing that the slot is taken.
					confirmText[inputListening].Kill();
					SCR_input.inputSlot[inputListening] = inputRow;
					cSelect[inputListening][1].Revive();
					cSelect[inputListening][2].Revive();
					inputListening++;
					SCR_main.localPlayerTotal = inputListening;
					// After the fourth join, localPlayerTotal is already 4. Zeroing the counter
					// stops Update from listening.
					if(inputListening == 4)
					{
						inputListening = 0;
					}
				}
			}
		}
	}
	
//Menu Layout and Backgrounds
	private void CreateMenu(int com, int mType)
	{
        //BACKGROUNDS 0 Setup, 1 Continue Setup
		if(com == 0)
		{
			// com 0 only chooses the layout. Pages below 50, except FIRST_PLAY, use layout 0,
			// while pages 50 and 60 use layout 1. Any other page keeps the current layout. Any
			// other com value builds the page's title, options and back button.
			if(mType < 50)
			{
                if (mType != (int)MKGUI.MENU_PAGE.FIRST_PLAY)
                {
				    NewMenuLayout(0);
                }
			}
            else if(mType == 50 || mType == 60)
            {
                NewMenuLayout(1);
            }
		}
		else
		{
            // Each page branch sets its own values, and these zero defaults apply only where a
            // branch leaves them alone.
            Vector2 oPos = new Vector2(0f, 0f); //Option Pos
            Vector2 oAnchor = new Vector2(0f, 0f); //anchor of option
            Vector2 oSpacing = new Vector2(0f, 0f); //spacing between options
            
            Vector2[] pos;
            string[] optionText;
            int[] iTex;
            int[] gridX;
            int[] gridY;
            int[] actionVal;

            // An empty title and a backAction of -1 mean no back button is created unless the
            // branch sets one. The title text is created in every case.
            string title = string.Empty;
            int backAction = -1;
            //Title + 4 Options
			if(mType == 0)
			{
				title = "MENU_TITLE_MEMEKART";
				
				oAnchor = new Vector2(0.5f, 0.5f);
                oSpacing = SCR_gui.optionSpacing[1];
				// Five slots but only four buttons, and no back button, so option[4] stays null.
				option = new SCR_icon[5];

                // The top row sits at ±x and +y. The bottom row is narrowed to 0.85 of the spacing
                // and pushed down to 1.25 of it.
                pos = new Vector2[4] {new Vector2(-oSpacing.x, oSpacing.y), new Vector2(oSpacing.x, oSpacing.y), new Vector2(-oSpacing.x * 0.85f, -oSpacing.y * 1.25f ), new Vector2(oSpacing.x * 0.85f, -oSpacing.y * 1.25f )};
                SCR_input.OptionGridSetup(0, 2, 2);

                optionText = new string[4] {"GENERAL_BUTTON_SINGLEPLAYER", "GENERAL_BUTTON_MULTIPLAYER", "GENERAL_BUTTON_MYKART", "GENERAL_BUTTON_OPTIONS"};
                // Parallel arrays indexed by button: icon texture, grid column, grid row and
                // action value for each of the four buttons.
                iTex = new int[4] { 1, 2, 6, 5 };
                gridX = new int[4] { 0, 1, 0, 1 };
                gridY = new int[4] { 0, 0, 1, 1 };
                actionVal = new int[4] { 1, 10, 8, 2 };
				for(int i = 0; i < 4; i++)
				{					
                    option[i] = SCR_input.CreateOption(optionText[i], 3, 1, pos[i], oAnchor, actionVal[i], 0, gridX[i], gridY[i]);
                    option[i].AddIcon(iTex[i]);

                    // The first two buttons (the top row) are drawn larger than the bottom pair.
                    if (i < 2)
                        option[i].SetScaleMult(1.2f);
                    else
                        option[i].SetScaleMult(0.9f);

					// The multiplayer button is locked with SetLock(2), and a red label is placed
					// 0.03 above it.
					if(i == 1)
					{
						option[i].SetLock(2);
                        SCR_text comingSoonText = SCR_gui.CreateText("MENU_LABEL_COMINGSOON", pos[i] + new Vector2(0f, 0.03f), oAnchor, "red", "middle", 10, 100);
                        comingSoonText.SetCharacterLimit(6);
                        comingSoonText.SetScaleMult(0.7f);
                    }
                    
				}
                // Called after all of this page's options exist. The back-button code after the
                // branches runs later and also reads player 0's option grid.
                SCR_input.OptionGridInitiate(0, true);
                // The first visit at tutorial step 0 moves it to step 1, sets easy difficulty and
                // saves. The step 1 check below then also passes, so the first-play message
                // appears on that same visit.
                if (MKSingleton<MKPlayer>.Instance.TutorialStep == 0)
                {                    
                    MKSingleton<MKPlayer>.Instance.TutorialStep = 1;
                    SCR_main.difficulty = SCR_main.DIFFICULTY_EASY;
                    MKSingleton<MKPlayerPreferences>.Instance.Save();
                    MKTaggedSingleton<MKGameDataSaver>.Instance.Save();

                }
                if (MKSingleton<MKPlayer>.Instance.TutorialStep == 1)
                {
                    SCR_gui.CreateGuiTopCam();
                    gameObject.AddComponent<SCR_firstPlay>();
                    firstPlay = GetComponent<SCR_firstPlay>();
                    firstPlay.CreateMessage(SCR_firstPlay.MESSAGE_MENU_1, SCR_firstPlay.MESSAGE_POS_LOWER);  
                }

                // CreateNitroButton shows the button only when the tutorial is completed, so
                // passing true is a request rather than a guarantee.
                CreateNitroButton(true);
			}
            //Title + Option
            else if (mType == 1)
            {
                title = "MENU_TITLE_SINGLEPLAYER";
				
                oAnchor = oLayoutAnchor[0];
                oPos = oLayoutPos[0];
                option = new SCR_icon[5];
                
                // Three race modes in rows 0 to 2 and the difficulty changer in row 3 leave rows
                // below for the back button.
                SCR_input.OptionGridSetup(0, 1, 5);
                optionText = new string[3] {"GENERAL_BUTTON_GRANDPRIX", "GENERAL_BUTTON_VS", "GENERAL_BUTTON_TIMETRIAL"};
                actionVal = new int[3] { 11, 12, 13 };
                for (int i = 0; i < 3; i++)
				{					
                    // Buttons are stacked by adding optionSpacing[0] once per index from the
                    // layout's first position.
                    option[i] = SCR_input.CreateOption(optionText[i], 0, 1, oPos + SCR_gui.optionSpacing[0] * i, oAnchor, actionVal[i], 0, 0, i);
				}

                oPos = new Vector2(0f, -0.30f);
                // Has no text and action -1. It works through option changer 6, and its visible
                // label is the separate difficulty text placed at optionDesOffset.
                option[3] = SCR_input.CreateOption(string.Empty, 0, 0, oPos, oAnchor, -1, 0, 0, 3);
                option[3].SetOptionChanger(6);
                option[3].SetFlashLimit(1);
                SCR_text difficultyLabel = SCR_gui.CreateText("GENERAL_DIFFICULTY_TITLE", oPos + SCR_gui.optionDesOffset, oAnchor, "yellow", "left", 10, 100);
                difficultyLabel.SetScaleMult(0.7f);

                CreateNitroButton(true);
                backAction = 0;
                SCR_input.OptionGridInitiate(0, true);
            }
            //Title + 2 Options
            else if (mType == 2)
            {
                title = "MENU_TITLE_OPTIONS";
                
                oAnchor = new Vector2(0.5f, 0.5f);
                oSpacing = SCR_gui.optionSpacing[1];
                option = new SCR_icon[4];
                
                // Controls and sound sit side by side at y = 0.1. When mouseControl is false,
                // controls is locked with SetLock(1).
                pos = new Vector2[2] { new Vector2(-oSpacing.x, 0.1f), new Vector2(oSpacing.x, 0.1f) };
                SCR_input.OptionGridSetup(0, 2, 3);

                optionText = new string[2] { "GENERAL_BUTTON_CONTROLS", "GENERAL_BUTTON_SOUND" };
                iTex = new int[2] { 10, 11 };
                gridX = new int[2] { 0, 1 };
                gridY = new int[2] {0, 0};
                actionVal = new int[2] {3, 4};
                for (int i = 0; i < 2; i++)
				{					
                    option[i] = SCR_input.CreateOption(optionText[i], 3, 1, pos[i], oAnchor, actionVal[i], 0, gridX[i], gridY[i]);
                    option[i].AddIcon(iTex[i]);
                    if (!SCR_input.mouseControl && i == 0)
                    {
                        option[i].SetLock(1);
                    }
				}

                // A full-width entry below the pair in grid row 1, with action 3000.
                option[2] = SCR_input.CreateOption("RATE_APP_TITLE", 0, 1, new Vector2(0f, -0.215f), oAnchor, 3000, 0, 0, 1);
                option[2].SetFlashLimit(2);
                option[2].isArrow = true;
                CreateNitroButton(true);
                backAction = 0;
                SCR_input.OptionGridInitiate(0, true);
            }
            //Title + 2 Options
            else if (mType == 3)
            {
                title = "MENU_TITLE_CONTROLS";
				
                oAnchor = oLayoutAnchor[0];
                // Starts 0.07 below the standard first position to make room for the two labels.
                oPos = oLayoutPos[0] + new Vector2(0f, -0.07f);
                option = new SCR_icon[3];
                
                SCR_input.OptionGridSetup(0, 1, 3);
                actionVal = new int[2] {5, 4};
                optionText = new string[2] {"SETTINGS_CONTROL_TITLE_TYPE", "SETTINGS_CONTROL_TITLE_SENSITIVITY"};
                for (int i = 0; i < 2; i++)
				{
                    // Both entries use action 2000 and differ only by option changer, 5 for type
                    // and 4 for sensitivity, which come from actionVal.
                    option[i] = SCR_input.CreateOption(string.Empty, 0, 0, oPos, oAnchor, 2000, 0, 0, i);
                    option[i].SetOptionChanger(actionVal[i]);
                    option[i].SetFlashLimit(1);
                   
                    SCR_text label = SCR_gui.CreateText(optionText[i], oPos + SCR_gui.optionDesOffset, oAnchor, "yellow", "left", 10, 100);
                    label.SetScaleMult(0.7f);
                   
                    // Each step moves down an extra 0.07 on top of optionSpacing[0], so the second
                    // changer and its label sit lower.
                    oPos.y -= 0.07f;
                    oPos += SCR_gui.optionSpacing[0];
				}
                CreateNitroButton(true);
                backAction = 2;
                SCR_input.OptionGridInitiate(0, true);
            }
            //Title + 2 Options
            else if (mType == 4)
            {
                title = "MENU_TITLE_SOUND";
				
                oAnchor = oLayoutAnchor[0];
                oPos = oLayoutPos[0];
                option = new SCR_icon[3];
                
                SCR_input.OptionGridSetup(0, 1, 3);
                optionText = new string[2] {" ", " "};
                for (int i = 0; i < 2; i++)
				{
                    option[i] = SCR_input.CreateOption(optionText[i], 0, 1, oPos + SCR_gui.optionSpacing[0] * i, oAnchor, 2000, 0, 0, i);
                    // Changers 2 and 3 set the values, and the blank texts leave the display to
                    // the changer.
                    option[i].SetOptionChanger(i + 2);
                    option[i].SetFlashLimit(1);
				}
                CreateNitroButton(true);
                backAction = 2;
                SCR_input.OptionGridInitiate(0, true);
            }
            //Title + 4 Options
            else if (mType == 6)
            {
                title = "MENU_TITLE_TIMETRIAL";
				
                oAnchor = oLayoutAnchor[0];
                // Three course buttons stacked by offset (0, -0.265) with actions 300, 301 and
                // 302. Each button's icon texture is swapped for that course's picture.
                oPos = new Vector2(-0.45f, 0.22f);
                Vector2 offset = new Vector2(0f, -0.265f);
                option = new SCR_icon[5];
                icon = new SCR_icon[3];
                SCR_input.OptionGridSetup(0, 1, 5);
                
                for (int i = 0; i < 3; i++)
				{
                    option[i] = SCR_input.CreateOption(null, 3, 0, oPos + offset * i, oAnchor, 300 + i, 0, 0, i);
                    option[i].AddIcon(18);
                    option[i].icon.renderer.material.mainTexture = SCR_gui.courseIconTex[i];
                    option[i].isArrow = true;
                    option[i].SetFlashLimit(1);

                    SCR_gui.CreateText(SCR_courseData.courseName[i], oPos + offset * i + new Vector2(-0.1f, -0.105f), oAnchor, "yellow", "left", 0, 100);
                
                    // A highlight icon to the right of each course. SetSelectedCourse shows only
                    // the chosen course's icon.
                    icon[i] = SCR_gui.CreateIcon(12, oPos + offset * i + new Vector2(0.15f, 0f), oAnchor);
                    icon[i].scaleBase = new float[2] {64f, 14f};
                    icon[i].SetScale();
                }

                // confirmText is reused here as six time lines. Indices 0 to 2 are best times for
                // ranks 1 to 3, and 3 to 5 are best lap times. For example, j = 1, i = 2 gives
                // index 5.
                confirmText = new SCR_text[6];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                        oPos = new Vector2(0.1f, 0.285f);
                    else
                        oPos = new Vector2(0.1f, -0.015f);
                    offset = new Vector2(0f, -0.06f);

                    string[] labelKeys = new string[2] {"TIMETRIAL_LABEL_BESTTIME", "TIMETRIAL_LABEL_BESTLAPTIME"};
                    SCR_text bestLabel = SCR_gui.CreateText(labelKeys[j], oPos, oAnchor, "orange", "left", 10, 100);
                    bestLabel.SetScaleMult(0.6f);

                    oPos += new Vector2(0f, -0.075f);
                    for (int i = 0; i < 3; i++)
                    {
                        confirmText[i + j * 3] = SCR_gui.CreateText(string.Empty, oPos + offset * i, oAnchor, "white", "left", 0, 100);
                    }
                }

                option[3] = SCR_input.CreateOption("GENERAL_BUTTON_GO", 2, 2, new Vector2(0.2f, -0.375f), oAnchor, 18, 0, 0, 3);
                
                CreateNitroButton(true);
                backAction = 17;
                SCR_input.OptionGridInitiate(0, true);
                // Runs last because it needs the icons and the six time texts created above.
                SetSelectedCourse(MKTaggedSingleton<MKGameData>.Instance.ChosenCourseId);
            }
            //Title + 2 Options
            else if (mType == 10)
            {
                title = "MENU_TITLE_MULTIPLAYER";
				
                oAnchor = new Vector2(0.5f, 0.5f);
                oSpacing = SCR_gui.optionSpacing[1];
                // One quadrant box per possible player, around the centre of the screen.
                pos = new Vector2[4] { new Vector2(-oSpacing.x, oSpacing.y), new Vector2(oSpacing.x, oSpacing.y), new Vector2(-oSpacing.x, -oSpacing.y), new Vector2(oSpacing.x, -oSpacing.y) };

                
                cSelect = new SCR_icon[4][];
                confirmText = new SCR_text[4];
				for(int i = 0; i < cSelect.Length; i++)
				{
					cSelect[i] = new SCR_icon[3];
					for(int j = 0; j < cSelect[i].Length; j++)
					{
						// Icon types 5, 6 and 7 make up each box. Player 0's three frames stay
						// visible. For the other players, frames 1 and 2 are hidden until
						// UpdateInputListen revives them on join.
						cSelect[i][j] = SCR_gui.CreateIcon(j + 5, pos[i], oAnchor);
						if(i > 0)
						{
							if(j == 0)
							{
								cSelect[i][j].SetFrame(i);
							}
							else if(j == 1)
							{
								cSelect[i][j].SetFrame(i);
								cSelect[i][j].Vanish();
							}
							else if(j == 2)
							{
								cSelect[i][j].Vanish();
							}
						}
					}
					// confirmText[0] is left null on this page, and only MultiplayerNotReady fills
					// it.
					if(i > 0)
					{
                        confirmText[i] = SCR_gui.CreateText("P" + (i + 1).ToString(), pos[i], oAnchor, "white", "middle", 11, 100);
                        confirmText[i].SetGlower();
					}
				}

                option = new SCR_icon[2];
                SCR_input.OptionGridSetup(0, 2, 1);
                // Starts as option changer 10 with action 2000. UpdateInputListen changes both
                // when a second player joins.
                option[0] = SCR_input.CreateOption("OK", 4, 1, new Vector2(0f, 0.12f), new Vector2(0.5f, 0f), 2000, 0, 0, 0);
                option[0].text.SetScaleMult(1.4f);
                option[0].SetOptionChanger(10);
                option[0].SetFlashLimit(1);
                backAction = 0;
                SCR_input.OptionGridInitiate(0, true);
                CreateNitroButton(false);
                // Player 1 counts as already joined, so listening starts filling slot 1.
                inputListening = 1;
            }
            else if (mType == 11)
            {
                title = "MENU_TITLE_MULTIPLAYER";

                oAnchor = oLayoutAnchor[0];
                oPos = oLayoutPos[0];
                option = new SCR_icon[3];
                SCR_input.OptionGridSetup(0, 1, 3);
                optionText = new string[2] {"GENERAL_BUTTON_GRANDPRIX", "GENERAL_BUTTON_VS"};
                actionVal = new int[2] {11, 12};
                for (int i = 0; i < 2; i++)
                {
                    option[i] = SCR_input.CreateOption(optionText[i], 0, 1, oPos + SCR_gui.optionSpacing[0] * i, oAnchor, actionVal[i], 0, 0, i);
                    // VS is locked on this page, leaving grand prix as the only open mode.
                    if (i == 1)
                        option[i].SetLock(1);
                }
                CreateNitroButton(false);
                backAction = 10;
                SCR_input.OptionGridInitiate(0, true);
            }
            //CHARACTER SELECT WITH CAM
            else if (mType == (int)MKGUI.MENU_PAGE.FIRST_PLAY)
            {
                // One vehicle preview of a fixed character and one GO button with action 24. There
                // is no title text and no back button.
                option = new SCR_icon[1];
                camSelect = new SCR_camSelect[1];

                GameObject camSelectObj = Instantiate(SCR_gui.camObj[1],  Vector3.zero, Quaternion.identity) as GameObject;
                camSelect[0] = camSelectObj.GetComponent<SCR_camSelect>();
                camSelect[0].StartUpVehicle(0, new Vector2(0f, -0.35f), new Vector2(0.5f, 0.5f));
                camSelect[0].SetVehicle(SCR_partData.CHA_RAPTORJESUS, 0);

                SCR_input.OptionGridSetup(0, 1, 1);
                SCR_text startRaceText = SCR_gui.CreateText("FIRSTPLAY_STARTRACE", new Vector2(0f, 0.35f), new Vector2(0.5f, 0.5f), "yellow", "middle", 0, 100);
                startRaceText.SetCharacterLimit(32);
                
                option[0] = SCR_input.CreateOption("GENERAL_BUTTON_GO", 0, 1, new Vector2(0f, -0.35f), new Vector2(0.5f, 0.5f), 24, 0, 0, 0);
                
                CreateNitroButton(false);
                SCR_input.OptionGridInitiate(0, true);
            }
            else if (mType == 20)
            {
                title = "MENU_TITLE_CUP";
                
                oAnchor = oLayoutAnchor[0];
                oPos = new Vector2(-0.35f, 0f);
                option = new SCR_icon[4];
                SCR_input.OptionGridSetup(0, 3, 2);

                for (int i = 0; i < 3; i++)
				{
                    // Three cups side by side, 0.35 apart, with actions 30 to 32 and icon textures
                    // 7 to 9. Only the first cup is unlocked.
                    option[i] = SCR_input.CreateOption("CUP NAME", 3, 2, oPos + new Vector2(0.35f, 0f) * i, oAnchor, 30 + i, 0, i, 0);
                    option[i].AddIcon(i + 7);
                    if(i > 0)
                    {
                        option[i].SetLock(1);
                    }
				}
                CreateNitroButton(false);
                backAction = 17;
                SCR_input.OptionGridInitiate(0, true);
            }
            else if (mType == 30)
            {
                title = "MENU_TITLE_COURSE";
				
                // The courses are offered as swipe options with actions 200 to 202. The one-slot
                // option array is then filled only by the back button.
                string[] swipeOptionText = new string[3] {"GENERAL_COURSE_GRASSY", "GENERAL_COURSE_FOOD", "GENERAL_COURSE_SPACE"};
                SCR_input.swipeAction = new int[3];
                SCR_input.swipeOptionStr = new string[3];
                for (int i = 0; i < 3; i++)
				{
                    SCR_input.swipeAction[i] = 200 + i;
                    SCR_input.swipeOptionStr[i] = swipeOptionText[i];
				}
                SCR_input.InitiateSwipeOption();
                SCR_input.OptionGridSetup(0, 1, 1);
                backAction = 17;
                option = new SCR_icon[1];
                CreateNitroButton(true);
            }
            else if (mType == 50)
            {
                // option[0] becomes the select or buy button only under mouse control. Otherwise
                // it stays null, and UpdateCamSelect reads it only under mouse control. The back
                // button takes slot 1.
                CreateCharacterSelect(true);
                option = new SCR_icon[2];
                title = Language.Get("MENU_LABEL_SELECT_CHARACTER");
                if (SCR_input.mouseControl)
                    option[0] = SCR_input.CreateOption(string.Empty, 0, 2, new Vector2(0.3f, -0.06f), new Vector2(0.5f, 0.5f), 21, 0, 0, 1);
                if (SCR_main.localPlayerTotal == 1)
                    backAction = 1;
                else
                    backAction = 16;
                
                // Sets each player's preview and pCharacter from the cursor positions just placed
                // by CreateCharacterSelect.
                for (int i = 0; i < SCR_main.localPlayerTotal; i++)
                { 
                    UpdateCamSelect(i); 
                }
                CreateNitroButton(false);
            }
            else if (mType == 60)
            {
                CreateVehicleSelect(true);
                title = "MENU_TITLE_SELECTVEHICLE";
                backAction = 15;
                CreateNitroButton(false);
            }
            //Create Title
			SCR_gui.CreateText(title, titlePos, titleAnchor, "yellow", "middle", 1, 100);
			//Create Back Option
			if(backAction >= 0)
			{
				// The back button always takes the last slot of option. Its grid row is the last
				// row of player 0's option grid when there is more than one row, and row 0
				// otherwise.
				int backSlot = option.Length - 1;
           
				int backGridX = 0;
				int backGridY = 0;
				if(SCR_input.optionGrid[0].Length > 1)
				{
					backGridY = SCR_input.optionGrid[0].Length - 1;
					backGridX = 0;
				}
				
				// Built after the branch's own grid setup, using that grid's size to choose its
				// cell.
				option[backSlot] = SCR_input.CreateOption(null, 2, 3, backButtonPos, backButtonAnchor, backAction, 0, backGridX, backGridY);
				option[backSlot].AddIcon(0);
                option[backSlot].isBackButton = true;
			}
		}
	}

//KILL DOWN THE MENU-----//
	public void NewMenu(int com)
	{
		// Order matters here. FinishMenu removes the current page, CreateMenu(0) switches the
		// layout, and state 10 builds the new options 0.3 s later.
		FinishMenu();
		menuType = com;
		CreateMenu(0, menuType);
		SetState(10);
	}
	/// <summary>
	/// Safe to call between pages because every element group is checked for null before it is
	/// killed. Only buy slot 0 is cleared here. Select previews are removed only when their flags
	/// are set. Page texts are removed through RemoveText(100), the last argument most of them are
	/// created with.
	/// </summary>
	public void FinishMenu()
	{
        //DISABLE THE INPUT LISTENER
        inputListening = 0;

        //KILL DOWN BUY BUTTON
        if (buyIcon[0] != null)
            buyIcon[0].Kill();

        //KILL DOWN THE MENU OPTIONS
        for (int i = 0; i < option.Length; i++)
		{
            if (option[i])
                option[i].Kill();
		}
        
        //KILL DOWN OTHER GUI ELEMENTS
        if (icon != null)
        {
            for (int i = 0; i < icon.Length; i++)
            {
                if (icon[i])
                    icon[i].Kill();
            }
        }
        if (cSelect != null)
        {
            for (int i = 0; i < cSelect.Length; i++)
            {
                for (int j = 0; j < cSelect[i].Length; j++)
                {
                    if (cSelect[i][j])
                        cSelect[i][j].Kill();
                }
            }
        }
        if (confirmText != null)
        {
            for (int i = 0; i < confirmText.Length; i++)
            {
                if (confirmText[i])
                    confirmText[i].Kill();
            }
        }

        if(cSelectOn)
        {
            CreateCharacterSelect(false);
        }

        if (vSelectOn)
        {
            CreateVehicleSelect(false);
        }
        SCR_input.RemoveSwipeOption();
        SCR_gui.RemoveText(100);

	}

	/// <summary>
	/// Acts only on a change of layout. Leaving layout 0 calls CreateMenuBar(false), and entering
	/// it shows the coin display. Layout 1 adds nothing of its own.
	/// </summary>
	private void NewMenuLayout(int com)
	{
		//Destroys the old layout and creates the new one
		if(menuLayout != com)
		{
			if(menuLayout == 0)
			{
				CreateMenuBar(false);
			}
	
			menuLayout = com;
            if(menuLayout == 0)
			{
				CreateMenuBar(true);
			}
            else if (menuLayout == 1)
            {
            }
        }
	}
//MUTLIPLAYER TEXT
	public void MultiplayerNotReady()
	{
		// Replaces any earlier message in slot 0 with a red notice that ends itself after one
		// second.
		if(confirmText[0])
			confirmText[0].Kill();
		confirmText[0] = SCR_gui.CreateText("Waiting for Player 2!", new Vector2(0f, 0f), new Vector2(0.5f, 0.5f), "red", "middle", 1, 100);
		confirmText[0].SetLifespan(1f);
	}
//CHARACTER SELECT-----//
	private void CreateCharacterSelect(bool com)
	{
		// Builds five columns by one row of character boxes for every local player over shared
		// portrait icons, plus one preview camera per player. Passing false removes the previews
		// and stat bars instead.
		cSelectOn = com;
		if(com)
		{
			readyCount = 0;
			
            int[] grid = new int[2] {5, 1};
			
            cSelect = new SCR_icon[SCR_main.localPlayerTotal][];
            icon = new SCR_icon[SCR_main.characterSlot.Length];
            cGrid = new int[grid[1]][];
			camSelect = new SCR_camSelect[SCR_main.localPlayerTotal];
			confirmText = new SCR_text[SCR_main.localPlayerTotal];

			for(int i = 0; i < cSelect.Length; i++)
			{
                cSelect[i] = new SCR_icon[SCR_main.characterSlot.Length];
			}
			
			Vector2 oAnchor = new Vector2(0.5f, 0.5f);
			Vector2 oSpacing = new Vector2(0.2f, -0.2f);
            Vector2 oOffset = new Vector2(0f, -0.315f);
			
           // Player 0's grid gets one extra row for the back button, or two under mouse control
           // when the select or buy button also needs a row.
           int mouseExtra = 2;
            if (!SCR_input.mouseControl)
                mouseExtra = 1;


            // Player 1 gets one or two extra rows for the back button and, with the mouse, the
            // select/buy button.
            int[] gridRows = new int[4] { grid[1] + mouseExtra, grid[1], grid[1], grid[1] };
            for(int i = 0; i < SCR_main.localPlayerTotal; i++)
			{
                SCR_input.OptionGridSetup(i, grid[0], gridRows[i]);
			}

            int counter = 0;
            for(int j = 0; j < grid[1]; j++)
			{
                cGrid[j] = new int[grid[0]];
                for (int k = 0; k < grid[0]; k++)
				{
                    // Centres the grid on the anchor. For x with spacing 0.2 and 5 columns, k = 0
                    // gives -0.4 and k = 4 gives 0.4. For the single row, y comes out at 0, before
                    // oOffset lowers everything by 0.315.
                    Vector2 oPos = new Vector2(k * oSpacing.x - grid[0] * oSpacing.x * 0.5f + oSpacing.x * 0.5f, j * oSpacing.y - grid[1] * oSpacing.y * 0.5f + oSpacing.y * 0.5f);
                    icon[counter] = SCR_gui.CreateIcon(4, oPos + oOffset, oAnchor);
                    // Texture index is the slot value plus one. A slot of -1 gets texture 0, and
                    // its boxes are locked below.
                    icon[counter].SetTexture(SCR_main.characterSlot[counter] + 1);

                    for (int i = 0; i < SCR_main.localPlayerTotal; i++)
					{
                        // Action 20 confirms directly for one player, while with several players
                        // action 1000 is used.
                        int actionVal = 20;
                        if(SCR_main.localPlayerTotal > 1)
                            actionVal = 1000;
                        cSelect[i][counter] = SCR_input.CreateOption(null, 5, 0, oPos + oOffset, oAnchor, actionVal, i, k, j);
						cSelect[i][counter].colourArray[0] = cSelectColour[i];
						cSelect[i][counter].SetColour(0);
                        if (SCR_main.characterSlot[counter] == -1)
                        {
                            cSelect[i][counter].SetLock(1);
                        }
						// Each player's box sits 0.01 further forward than the previous one, so
						// boxes on the same character never share a depth.
						cSelect[i][counter].zDefault = -1f - i * 0.01f;
						cSelect[i][counter].SetScale();
						if(!SCR_input.mouseControl)
                        {
							cSelect[i][counter].SetCancel(true);
                        }
                        else
                        {
                            //Sets the selection box to the middle for positioning the icon
                            cSelect[i][counter].highlighter = true;
                        }
						cSelect[i][counter].SetFlashLimit(1);
					}
					
                    cGrid[j][k] = SCR_main.characterSlot[counter];
					counter++;
				}
			}

            // With the mouse, player 0's cursor is placed on the saved character's column in row
            // 0, and that box is activated and selected.
            if (SCR_input.mouseControl)
			{
				SCR_input.optionCurrent[0][0] = 0;
				SCR_input.optionCurrent[0][1] = 0;
				SCR_input.optionCurrent[0][0] = 0;
				SCR_input.optionCurrent[0][1] = MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId;
                cSelect[0][MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId].isActive = true;
                cSelect[0][MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId].OptionSelect();
				
			}
            // The quote text exists only for one player, and UpdateCamSelect checks it before use.
            if (SCR_main.localPlayerTotal == 1)
                chaQuoteText = SCR_gui.CreateText(string.Empty, new Vector2(0.075f, 0.215f), new Vector2(0.5f, 0.5f), "white", "upper left", 0, 100);
			for(int i = 0; i < SCR_main.localPlayerTotal; i++)
			{
				SCR_input.ForceOptionLocation(i, i, 0);
				
                // Each player gets a separate preview camera, started with its own player index.
                GameObject o = Instantiate(SCR_gui.camObj[1], Vector3.zero, Quaternion.identity) as GameObject;
				camSelect[i] = o.GetComponent<SCR_camSelect>();
				camSelect[i].StartUpCharacter(i);
			}
		}
		else
		{
            RemoveSelectItems();
		}
	}
    public void UpdateCamSelect(int i)
    {
        // Only the rows of cGrid are character cells. Higher rows hold the extra buttons, so they
        // leave the preview unchanged.
        if (SCR_input.optionCurrent[i][0] < cGrid.Length)
        {
            // Reads the character under player i's cursor. A negative value still reaches
            // SetCharacter but skips the rest. Under mouse control an owned character turns
            // option[0] into select-and-go (action 21). Otherwise it becomes a buy button (action
            // 22) priced from partCost.
            int chaNum = cGrid[SCR_input.optionCurrent[i][0]][SCR_input.optionCurrent[i][1]];
            camSelect[i].SetCharacter(chaNum);
            if (chaNum >= 0)
            {
                SCR_main.pCharacter[i] = SCR_main.characterSlot[chaNum];
                if (chaQuoteText)
                {
                    chaQuoteText.AlterText(camSelect[i].character.chaQuote);
                    chaQuoteText.SetCharacterLimit(16);
                }
                

                if (SCR_input.mouseControl)
                {
                    MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId = chaNum;
                    if (MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_CHARACTER][chaNum] == 1)
                    {
                        RemoveBuyOption(0, option[0], false);
                        option[0].text.AlterText("GENERAL_BUTTON_SELECTANDGO");
                        option[0].action = 21;
                    }
                    else
                    {
                        SetBuyOption(0, option[0], 22, SCR_partData.partCost[SCR_partData.CATEGORY_CHARACTER][chaNum]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns button o into a buy button with left-aligned text shifted by -4. The coin icon and
    /// price text for slot com are created once, to the right of the button at +0.185 and +0.125.
    /// On later calls only the price is updated.
    /// </summary>
    public static void SetBuyOption(int com, SCR_icon o, int action, int cost)
    {
        o.text.AlterText("GENERAL_BUTTON_BUY");
        o.text.SetAlignment("left");
        o.textOffset[0] = -4f;
        o.action = action;
        if (buyIcon[com] == null)
        {
            buyIcon[com] = SCR_gui.CreateIcon(16, new Vector2(o.posBase.x + 0.185f, o.posBase.y), o.anchorBase);
            buyIcon[com].zDefault = 1f;
            buyIcon[com].SetScale();
        }
        if (buyText[com] == null)
        {
            buyText[com] = SCR_gui.CreateText(string.Empty, new Vector2(o.posBase.x + 0.125f, o.posBase.y), o.anchorBase, "orange", "right", 10, 100);
            buyText[com].SetScaleMult(0.75f);
        }

        buyText[com].AlterText(cost.ToString());
        o.SetScale();
    }
    /// <summary>
    /// Kills and clears slot com's coin icon and price. Unless kill is set, it also puts the button
    /// text back to centred with no offset.
    /// </summary>
    public static void RemoveBuyOption(int com, SCR_icon o, bool kill)
    {
        if(!kill)
        {
            o.text.SetAlignment("middle");
            o.textOffset[0] = 0f;
        }
       
        if (buyIcon[com])
        {
            buyIcon[com].Kill();
            buyIcon[com] = null;
        }
        if (buyText[com])
        {
            buyText[com].Kill();
            buyText[com] = null;
        }
        o.SetScale();
    }

	/// <summary>
	/// On confirm, the "P" label is shown only without the mouse, and the ready count rises. When
	/// all players are ready, input stops, game data is saved, and state 15 opens vehicle select
	/// after 0.55 s. On cancel, the count drops only if a label existed, so a player confirmed
	/// under the mouse does not lower it.
	/// </summary>
	public void CharacterSelected(bool com, int i)
	{
		if(com)
		{
			SCR_icon currentIcon = SCR_input.optionGrid[i][SCR_input.optionCurrent[i][0]][SCR_input.optionCurrent[i][1]];
			if(!SCR_input.mouseControl)
			{
				CreateConfirmText(i, currentIcon.posBase, currentIcon.anchorBase);
			}
			readyCount++;
			if(readyCount == SCR_main.localPlayerTotal)
			{
				SCR_input.DisableAllInput();
                SetState(15);
                MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
            }
			// Plays the sound whose index is the confirmed character's id.
			GetComponent<SCR_sound>().Play(camSelect[i].character.id);
		}
		else
		{
            if(confirmText[i])
            {
                confirmText[i].Kill();
			    readyCount--;
            }
            UpdateCamSelect(i);
		}
		camSelect[i].CharacterSelected(com, false);
	}
	
//Create a single "P" text
	private void CreateConfirmText(int i, Vector2 pos, Vector2 anchor)
	{		
		// Confirm labels use the player's colour and the last argument 15 rather than 100.
		// FinishMenu therefore removes them through confirmText, not through RemoveText(100).
		string txt = "P" + (i + 1).ToString();
		confirmText[i] = SCR_gui.CreateText(txt, pos, anchor, "player " + SCR_gui.playerColour[i].ToString(), "middle", 10, 15);
		confirmText[i].ScaleSetup(5f, 1f, 4.5f);
	}
	
//VEHICLE SELECT-----//
	private void CreateVehicleSelect(bool com)
	{
		// Sets up player 0 only: GO button, optional arrows, five stat bars and one preview
		// camera. The preview starts on the saved vehicle.
		vSelectOn = com;
		if(com)
		{
			SCR_input.OptionGridSetup(0, 2, 3);
			readyCount = 0;
			
			vCurrent = new int[1] { MKTaggedSingleton<MKGameData>.Instance.ChosenVehicleId };
			confirmText = new SCR_text[1];
			
			
			// The arrows are added only when more than one kart is owned. The option array then
			// holds GO, two arrows and back (4 slots) instead of GO and back (2 slots).
			bool optionChanger = false;
			int vOwnedCounter = 0;
			for(int i = 0; i < MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART].Length; i++)
			{
				if(MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][i] == 1)
				{
					vOwnedCounter++;
				}
			}
			if(vOwnedCounter > 1)
			{
				optionChanger = true;
				option = new SCR_icon[4];
			}
			else
			{
				option = new SCR_icon[2];
			}
			
			// GO has action 1200 and sits in grid row 1. Arrows take row 0, and the back button
			// the last row.
			option[0] = SCR_input.CreateOption("GENERAL_BUTTON_GO", 4, 2, new Vector2(0.4f, -0.3f), new Vector2(0.5f, 0.5f), 1200, 0, 0, 1);
			option[0].text.SetScaleMult(1.4f);
			option[0].SetCancel(true);
			option[0].SetFlashLimit(1);
			
			Vector2 start = new Vector2(-0.25f, -0.33f);
			float arrowSpacing = 0.29f;
			int[] arrowDir = new int[2] {-1, 1};
			
            vehicleText = SCR_gui.CreateText(string.Empty, start, new Vector2(0.5f, 0.5f), "yellow", "middle", 1, 100);
			if(optionChanger)
			{
				for(int i = 0; i < 2; i++)
				{
                    // Slots 1 and 2 become the left and right arrows, with actions 400 and 401 in
                    // grid columns 0 and 1.
                    int optionSlot = i + 1;
                    option[optionSlot] = SCR_input.CreateOption(null, 6, 0, new Vector2(start.x + arrowSpacing * arrowDir[i], start.y), new Vector2(0.5f, 0.5f), 400 + i, 0, i, 0);
                    // arrowDir flips the left arrow so the two arrows face outward.
                    option[optionSlot].scaleBase[0] *= arrowDir[i] * 0.7f;
                    option[optionSlot].scaleBase[1] *= 0.575f;
                    option[optionSlot].SetFlashLimit(1);
					option[optionSlot].isArrow = true;
				}
			}
			

			Vector2 statPos = new Vector2(0.05f, 0.15f);
			statBar = new SCR_statBar[1][];
			statBar[0] = CreateStatBar(0, statPos, new Vector2(0.5f, 0.5f));
			
			Vector2 camStart = new Vector2(-0.25f, -0.35f);
			camSelect = new SCR_camSelect[1];
			
            GameObject o = Instantiate(SCR_gui.camObj[1],  Vector3.zero, Quaternion.identity) as GameObject;
			camSelect[0] = o.GetComponent<SCR_camSelect>();
			camSelect[0].StartUpVehicle(3, camStart, new Vector2(0.5f, 0.5f));
            
            // Fills the preview, name text and stat bars for the starting kart.
            SetVehicle(0);
		}
		else
		{
            RemoveSelectItems();
		}
	}
	
	/// <summary>
	/// Steps through kartOrder in direction dir and wraps at both ends until an owned kart is
	/// found. For example, with 4 karts, position 3 and dir +1 go to 0. The loop ends only on an
	/// owned kart, so at least one must be owned. The new choice is saved immediately.
	/// </summary>
	public void ChangeVehicle(int i, int dir)
	{

		bool ownedKartFound = false;
		int vMax = SCR_partData.kartOrder.Length;
		int[] vOrder = SCR_partData.kartOrder;
		while(!ownedKartFound)
		{
			vCurrent[i] += dir;
			if(vCurrent[i] >= vMax)
			{
				vCurrent[i] = 0;
			}
			if(vCurrent[i] < 0)
			{
				vCurrent[i] = vMax - 1;
			}
			if(MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][vOrder[vCurrent[i]]] == 1)
			{
				ownedKartFound = true;
			}
		}
		MKTaggedSingleton<MKGameData>.Instance.ChosenVehicleId = vCurrent[i];
        MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		SetVehicle(i);
	}
	private void SetVehicle(int i)
	{
		// vCurrent[i] is a position in kartOrder. It is used as that position for the part name,
		// and passed on directly to the preview, pVehicle and the vehicle part tables.
		camSelect[i].SetVehicle(SCR_main.pCharacter[i], vCurrent[i]);
		vehicleText.AlterText(SCR_partData.GetPartName(0, SCR_partData.CATEGORY_KART, SCR_partData.kartOrder[vCurrent[i]]));
		SCR_main.pVehicle[i] = vCurrent[i];    
        // Stats are shown only for up to two players. Only statBar[0] is built, so only player 0's
        // bars are updated in practice.
        if (SCR_main.localPlayerTotal <= 2)
		{
			int[] stats = SCR_main.GetStats(SCR_customVehicle.vHull[vCurrent[i]], SCR_customVehicle.vTire[vCurrent[i]], SCR_customVehicle.vAccessory[vCurrent[i]], SCR_customVehicle.GetLevel(vCurrent[i]));
			UpdateStatBar(stats, statBar[i]);
		}
	}
	

	//VEHICLE SELECTED
	public void VehicleSelected(bool com, int i)
	{
		if(com)
		{
			// For one player, the confirm label lands at icon position minus (0.6, 0.025) plus (0,
			// 0.14), which is (-0.6, +0.115) from the icon.
			Vector2[] textOffset = vSelectAdjust[0];
			Vector2 confirmOffset = new Vector2(0f, 0.14f);
			if(SCR_main.localPlayerTotal > 1)
			{
				textOffset = vSelectAdjust[1];
				confirmOffset = new Vector2(0f, 0.11f);
			}
		
			SCR_icon currentIcon = SCR_input.optionGrid[i][SCR_input.optionCurrent[i][0]][SCR_input.optionCurrent[i][1]];
			CreateConfirmText(i, currentIcon.posBase - textOffset[1] + confirmOffset, currentIcon.anchorBase);
			// Position 1 moves the preview car aside for the label, and cancelling moves it back
			// to 0.
			camSelect[i].SetVehiclePos(1);
			readyCount++;
			if(readyCount == SCR_main.localPlayerTotal)
			{
				SCR_input.DisableAllInput();
				// When all players are ready, state 20 branches on race mode after 0.55 s.
				SetState(20);
			}
		}
		else
		{
			camSelect[i].SetVehiclePos(0);
			confirmText[i].Kill();
			readyCount--;
		}
	}
    //CREATE STATBAR
    public static SCR_statBar[] CreateStatBar(int com, Vector2 pos, Vector2 anchor)
    {
        SCR_statBar[] sb;
        float spacing = 0.065f;
        string[] statKeys = new string[5] {"GENERAL_STAT_TOPSPEED", "GENERAL_STAT_ACCELERATION", "GENERAL_STAT_HANDLING", "GENERAL_STAT_BOOST", "GENERAL_STAT_LUCK"};
        sb = new SCR_statBar[statKeys.Length];
        
        for (int i = 0; i < sb.Length; i++)
        {
            // Centres the five bars vertically on pos.y at 0.065 apart: i = 0 gives pos.y + 0.13
            // and i = 4 gives pos.y - 0.13.
            float ypos = pos.y - spacing * i + spacing * sb.Length * 0.5f - spacing * 0.5f;
            GameObject barObj = Instantiate(SCR_gui.statBarObj,  Vector3.zero, Quaternion.identity) as GameObject;
            sb[i] = barObj.GetComponent<SCR_statBar>();
            sb[i].StartUp(statKeys[i], new Vector2(pos.x, ypos), anchor, com);
        }
        return sb;
    }
    public static void UpdateStatBar(int[] statRank, SCR_statBar[] sb)
    {
        for (int i = 0; i < sb.Length; i++)
        {
            // Each bar is scaled against a maximum of 100, so statRank needs at least as many
            // entries as there are bars.
            sb[i].SetBarScale(statRank[i], 100);
        }

    }
//TIMETRIAL-----//
	public void SetSelectedCourse(int com)
	{
		// Sets the race track and the saved course id, shows only the chosen course's highlight
		// icon, and fills the six record lines. com must be a valid index into icon and into the
		// best time tables.
		SCR_main.track = com;
        MKTaggedSingleton<MKGameData>.Instance.ChosenCourseId = com;
		for(int i = 0; i < icon.Length; i++)
		{
			if(i == com)
			{
				icon[i].renderer.enabled = true;
			}
			else
			{
				icon[i].renderer.enabled = false;
			}
		}
		float bestTime = 0f;
		string timeText = string.Empty;
		for(int i = 0; i < 2; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				if(i == 0)
				{
                    // bestTime comes from stored best times indexed by track and rank. Any value of
                    // 1000 or more shows as dashes.
                    bestTime = MKTaggedSingleton<MKGameData>.Instance.BestTimes[SCR_main.track][j];
				}
				else
				{
                    bestTime = MKTaggedSingleton<MKGameData>.Instance.BestLapTimes[SCR_main.track][j];
				}
				timeText = "--------";
				if(bestTime < 1000)
				{
					timeText = SCR_gui.GetTimeStr(0, bestTime);
				}
				// Each line reads rank, dots-free gap and time, for example "1.   " followed by
				// the time. Ranks 1 to 3 of best laps go into indices 3 to 5.
				confirmText[j + i * 3].AlterText((j + 1).ToString() + ".   " + timeText);
			}
		}
	}
	
//Options Bar-----//
	public static void CreateMenuBar(bool com)
	{
		
		// true shows the coin counter at its default corner and refreshes the count. false kills
		// every entry of menuBar if that array exists.
		if(com)
		{
			SCR_gui.CreateCoin(SCR_gui.coinPosDefault, new Vector2(1f, 1f), true);
			SCR_gui.UpdateCoins();
		}
		else
		{
			if(menuBar != null)
			{
				for(int i = 0; i < menuBar.Length; i++)
				{
					menuBar[i].Kill();
				}
			}
			
		}
	}

    //NITRO BUTTON

    public static SCR_icon CreateNitroButton(bool com)
    {
        // Without a completed tutorial the request is forced to false, which also removes any
        // existing button. The return value is the current button, or null.
        if (!MKSingleton<MKPlayer>.Instance.HasCompletedTutorial)
            com = false;
        

        if (com)
        {
            if (nitroButton == null)
            {
                GameObject o = Instantiate(SCR_input.itemButtonObj[1], Vector3.zero, Quaternion.identity) as GameObject;
                nitroButton = o.GetComponent<SCR_icon>();
                nitroButton.scaleBase = new float[2] { 20f, 20f };
                nitroButton.zDefault = 0f;
                // The button is built once from itemButtonObj[1], with a fixed 20 by 20 base scale
                // and its text showing the nitro count.
                nitroButton.StartUpOption(string.Empty, 19, 1, 0);
                nitroButton.StartUp(new Vector2(-0.17f, 0.15f), new Vector2(1f, 0f));
                UpdateNitroText();
            }
        }
        else
        {
            if (nitroButton)
            {
                nitroButton.Kill();
                nitroButton = null;
            }
        }

        return nitroButton;
    }
    public static void UpdateNitroText()
    {
        // Does nothing when no nitro button exists.
        if (nitroButton)
        {
            nitroButton.text.AlterText(MKSingleton<MKPlayer>.Instance.Nitros.ToString());
        }
    }  
    
    public void BuyNitro()
    {
        // Order matters here. The shop is prepared and focused, the current page is torn down, and
        // menuType is saved in menuReady so ReturnFromShop can rebuild it. Only then does the shop
        // open on the rocket category.
        Shop.PrepareToOpen();
        Shop.itemCategoryFocus = SCR_shop.CATEGORY_ROCKET;
        Shop.itemCurrentFocus = -1;
        FinishMenu();
        menuReady = menuType;
        Shop.CreateMenu(SCR_shop.CATEGORY_ROCKET);
    }
    public void BuyCharacter()
    {
        // Points both the shown item and the focus at the saved character before opening the shop
        // on that item.
        Shop.PrepareToOpen();
        Shop.itemCategory = SCR_shop.CATEGORY_CHARACTER;
        Shop.itemCurrent = MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId;
        Shop.itemCategoryFocus = SCR_shop.CATEGORY_CHARACTER;
        Shop.itemCurrentFocus = MKTaggedSingleton<MKGameData>.Instance.ChosenCharacterId;
        FinishMenu();
        menuReady = menuType;
        Shop.DisplayItem();
    }
    public void ReturnFromShop()
    {
        // Rebuilds the page remembered before the shop opened, then clears menuReady so a later
        // scene load starts at page 0.
        NewMenu(menuReady);
        menuReady = 0;
    }

    public void BuyCoins()
    {
        // Same teardown order as the other shop entries, ending in the coin purchase view.
        Shop.PrepareToOpen();
        FinishMenu();
        menuReady = menuType;
        Shop.BuyCoins();
    }

    private void RemoveSelectItems()
    {
        // Kills every stat bar and every preview camera. camSelect must already be allocated, and
        // statBar keeps its old arrays after the kill.
        if (statBar != null)
        {
            for (int i = 0; i < statBar.Length; i++)
            {
                for (int j = 0; j < statBar[i].Length; j++)
                {
                    statBar[i][j].Kill();
				}
			}
		}
        for (int i = 0; i < camSelect.Length; i++)
        {
            camSelect[i].Kill();
        }
    }

	private void Start()
	{
		// Runs after Awake. Reading Shop here creates the shop if nothing has done so yet.
		Shop.Initialize();
	}
}
