/*
 * Routes player input to on-screen option icons and turns numeric action codes into calls on the
 * current scene's controller or the shop. StartUp must run before anything else: it builds the
 * per-slot state arrays, loads the option and icon prefabs, and sets the raycast layer masks. Each
 * frame, Update either raycasts touches against icons or, when mouseControl is false, reads axes
 * and bound buttons to move a highlight over the optionGrid that OptionGridSetup and CreateOption
 * fill. OptionAction and OptionChange take action codes and dispatch them by SCR_main.gotoScene to
 * the controller that NewScene looked up. A three-slot swipe carousel (InitiateSwipeOption,
 * SwipeAction, RemoveSwipeOption) keeps its own static state beside the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_input : MonoBehaviour
{
    /// <summary>
    /// Its length sets how many buttons each slot tracks and which inputArray columns
    /// UpdateOptionInput reads. Button index 0 reports as 1 (confirm) and index 1 as 2 (cancel).
    /// </summary>
    private string[] inputStr = { "Confirm_", "Cancel_" };

    /// <summary>
    /// These arrays hold localisation keys, filled in StartUp and indexed by the matching setting
    /// value, e.g. tiltSensitivityStr[tiltSensitivity].
    /// </summary>
    public static string[] musicSettingStr;
    public static string[] fxSettingStr;
    public static string[] tiltSensitivityStr;
    public static string[] controlTypeStr;
    public static string[] difficultyStr;
    /// <summary>
    /// Holds 0 (tilt) or 1 (touch), as the two constants below say. controlTypeStr lists tilt first
    /// and touch second, so it matches these values.
    /// </summary>
    public static int controlType = 1;
    public static int CONTROL_TOUCH = 1;
    public static int CONTROL_TILT = 0;

    SCR_menu menu;
    SCR_stage stage;
    public SCR_shop shop;
    static SCR_customVehicle customVehicle;

    public static bool mouseControl = false;

    /// <summary>
    /// State of each input slot. UpdateOptionInput handles directions, confirm and back at 2 and
    /// icon cancel at 1. At 0 the slot ignores keys, and the touch path then accepts only action
    /// icons. ResetOptions sets 2, and DisableAllInput and OptionGridInitiate(false) set 0.
    /// </summary>
    public static int[] optionReady;
    public static GameObject[] optionObj;
    public static GameObject[] optionIconObj;
    public static GameObject menuArrowObj;
    public static GameObject[] itemButtonObj;
    static SCR_icon[] menuArrow;

    /// <summary>
    /// Row 0 is the keyboard and rows 1 to 4 are joysticks 1 to 4. Each row has six key names built
    /// by SetDefaultInput, and columns 0 and 1 are confirm and cancel.
    /// </summary>
    public static string[][] inputArray;
    /// <summary>
    /// Indexed as [slot][row][column]. Null cells are gaps, and OptionSearch skips them.
    /// </summary>
    public static SCR_icon[][][] optionGrid;
    /// <summary>
    /// Each slot's cursor, stored as {row, column}. This is y before x, the reverse of the argument
    /// order of ForceOptionLocation and CreateOption.
    /// </summary>
    public static int[][] optionCurrent;

    /// <summary>
    /// Two single-layer bitmasks. Touch begins test only the first; completed taps test both.
    /// </summary>
    int[] layerMask;

    /// <summary>
    /// The last whole-number axis reading for each slot and axis. A direction counts only when this
    /// value changes.
    /// </summary>
    int[][] dirPressed;
    /// <summary>
    /// One 0/1 held flag for each slot and button. A press counts only on the frame the flag goes
    /// from 0 to 1.
    /// </summary>
    int[][] buttonPressed;
    public static int playerInput = 0;
    /// <summary>
    /// Maps a player slot to its inputArray row and to the suffix of its axis names. Update skips
    /// slots set to -1.
    /// </summary>
    public static int[] inputSlot = { 0, 1, 2, 3 };

    /// <summary>
    /// Counts down in Update after NewScene(0). When it reaches exactly 0, NewScene(1) runs once.
    /// </summary>
    float introCD = 0.0f;

    public static int tiltSensitivity = 1;
    /// <summary>
    /// Indexed by tiltSensitivity, which ChangeTiltSensitivity keeps between 0 and 2.
    /// </summary>
    public static float[] tiltMult = {3f, 5.25f, 7.5f};

    /// <summary>
    /// Finger ids of touches that began and have not yet ended.
    /// </summary>
    public static List<int> touchList = new List<int>();

    public static bool swipeOn = false;
    public static int swipeOptionCurrent = 0;
    /// <summary>
    /// X positions for carousel slots 0, 1 and 2. Slot 0 sits at +12.2 and slot 2 at -12.2. Double
    /// the outer values (±24.4) is where icons spawn and where they leave to.
    /// </summary>
    private static float[] swipeOptionSpacing = {12.2f, 0, -12.2f};
    /// <summary>
    /// SwipeAction clears this after each move, so a further move waits until something sets it
    /// true again.
    /// </summary>
    public static bool swipeMoveReady = false;
    public static bool swipeListOn = false;
    public static float arrowOffsetX = 0.61f;

    static SCR_icon[] swipeOption;
    /// <summary>
    /// Action codes for each carousel entry. swipeOptionStr holds their labels at the same indices,
    /// and swipeOptionCurrent indexes both.
    /// </summary>
    public static int[] swipeAction;
    public static string[] swipeOptionStr;
    static SCR_text swipeOptionText;

    public static bool iconPressed = false;
		
	/// <summary>
	/// Reads the arrays that StartUp fills, so these properties need StartUp to have run.
	/// </summary>
	public static string TiltSensitivityAsString
	{
		get { return tiltSensitivityStr[tiltSensitivity]; }
	}
	public static string ControlTypeAsString
	{
		get { return controlTypeStr[controlType]; }
	}
	public static bool IsControlTypeTilt
	{
		get { return controlType == CONTROL_TILT; }
	}

    /// <summary>
    /// Only one slot is built (optionTotal is 1), so every per-slot array has length 1. Code that
    /// indexes them by another player uses arrays of this size.
    /// </summary>
    public void StartUp()
    {
        SetDefaultInput();

        int i = 0;
        int optionTotal = 1;

        optionReady = new int[optionTotal];
        optionCurrent = new int[optionTotal][];
        dirPressed = new int[optionTotal][];
        buttonPressed = new int[optionTotal][];
        optionGrid = new SCR_icon[optionTotal][][];

        i = 0;
        while (i < optionTotal)
        {
            optionReady[i] = 0;

            dirPressed[i] = new int[2];
            buttonPressed[i] = new int[inputStr.Length];

            // The cursor starts at row 0, column 0 until OptionGridInitiate or ForceOptionLocation
            // moves it.
            optionCurrent[i] = new int[2];

            i++;
        }

        // Loads OBJ_option_0 to OBJ_option_8. The index becomes the optionSlot of CreateOption;
        // message boxes use index 8 and carousel entries index 3.
        string optionLoad = "Objects/Gui/Option/OBJ_option_";
        optionObj = new GameObject[9];
        i = 0;
        while (i < optionObj.Length)
        {
            optionObj[i] = Resources.Load(optionLoad + i, typeof(GameObject)) as GameObject;
            i++;
        }

        menuArrowObj = Resources.Load("Objects/Gui/Option/OBJ_menuArrow", typeof(GameObject)) as GameObject;
			
        string iconLoad = "Objects/Gui/OptionIcon/OBJ_";
			// The order of this list fixes the index of each icon prefab.
			optionIconObj = new GameObject[] { 
			Resources.Load(iconLoad + "arrow", typeof(GameObject)) as GameObject, 
			Resources.Load(iconLoad + "singlePlayer", typeof(GameObject)) as GameObject, 
			Resources.Load(iconLoad + "multiplayer_2", typeof(GameObject)) as GameObject, 
			Resources.Load(iconLoad + "multiplayer_3", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "multiplayer_4", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "options", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "customise", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "cup_0", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "cup_1", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "cup_2", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "controls", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "sound", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "itemDisplay", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "plus", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "tick", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "cross", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "part", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "doge", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "courseIcon", typeof(GameObject)) as GameObject,
			Resources.Load(iconLoad + "moreCoins", typeof(GameObject)) as GameObject
		};
        // Index 0 is the item button and index 1 the nitro button.
        itemButtonObj = new GameObject[2];
        itemButtonObj[0] = Resources.Load("Objects/Gui/Option/OBJ_itemButton", typeof(GameObject)) as GameObject;
        itemButtonObj[1] = Resources.Load("Objects/Gui/Option/OBJ_nitroButton", typeof(GameObject)) as GameObject;

        musicSettingStr = new string[] { 
			"SETTINGS_SOUND_MUSIC_OFF",
			"SETTINGS_SOUND_MUSIC_ON"
		};
        fxSettingStr = new string[] {
			"SETTINGS_SOUND_FX_OFF", 
			"SETTINGS_SOUND_FX_ON"
		};
        tiltSensitivityStr = new string[]{
			"SETTINGS_CONTROL_SENSITIVITY_LOW", 
			"SETTINGS_CONTROL_SENSITIVITY_MEDIUM", 
			"SETTINGS_CONTROL_SENSITIVITY_HIGH"
		};
        controlTypeStr = new string[]{
			"SETTINGS_CONTROL_TILT", 
			"SETTINGS_CONTROL_TOUCH"
		};
        difficultyStr = new string[]{
			"GENERAL_DIFFICULTY_EASY", 
			"GENERAL_DIFFICULTY_NORMAL",
			"GENERAL_DIFFICULTY_HARD"
		};

        // 1 << 11 selects layer 11 alone and 1 << 16 layer 16 alone. CreateMessageBox puts menu
        // message boxes on layer 16, so only completed taps can reach them.
        layerMask = new int[2];
        layerMask[0] = 1 << 11;
        layerMask[1] = 1 << 16;

        // With this true, Update takes the touch path, and the axis and button path stays idle
        // until the flag is cleared.
        mouseControl = true;
    }

    /// <summary>
    /// Builds 5 rows of 6 bindings. Row 0 takes the keyboard name from each pair. Row r takes
    /// "joystick r " plus the button name, so row 2, column 3 becomes "joystick 2 button 1", while
    /// row 0, column 3 is "left shift". Columns 0 and 2 share a binding.
    /// </summary>
    void SetDefaultInput()
    {

        inputArray = new string[5][];

        string[][] defaultBindings = new string[6][];
        defaultBindings[0] = new string[] { "space", "button 0" };
        defaultBindings[1] = new string[] { "backspace", "button 1" };
        defaultBindings[2] = new string[] { "space", "button 0" };
        defaultBindings[3] = new string[] { "left shift", "button 1" };
        defaultBindings[4] = new string[] { "p", "button 3" };
        defaultBindings[5] = new string[] { "left ctrl", "button 2" };

        for (int row = 0; row < inputArray.Length; row++)
        {
            inputArray[row] = new string[6];

            for (int i = 0; i < inputArray[row].Length; i++)
            {
                if (row == 0)
                {
                    inputArray[row][i] = defaultBindings[i][0];
                }
                else
                {
                    inputArray[row][i] = "joystick " + row + " " + defaultBindings[i][1];
                }
            }
        }
    }

    /// <summary>
    /// With com 0, all controller references are dropped and a 0.5 countdown starts. With any other
    /// value, the references are looked up again for the scene named in SCR_main.gotoScene.
    /// </summary>
    public void NewScene(int com)
    {
        if (com == 0)
        {

            introCD = 0.5f;

            stage = null;
            menu = null;
        }
        else
        {
            stage = null;
            menu = null;
            // All three references are cleared first, so any scene that is not one of the three
            // names leaves each of them null.
            customVehicle = null;

            if (SCR_main.gotoScene == "stage")
            {
                // This needs an object tagged GameController that carries the matching component
                // in the new scene.
                stage = GameObject.FindWithTag("GameController").GetComponent<SCR_stage>();
            }
            if (SCR_main.gotoScene == "menu")
            {
                menu = GameObject.FindWithTag("GameController").GetComponent<SCR_menu>();
            }
            if (SCR_main.gotoScene == "custom vehicle")
            {
                customVehicle = GameObject.FindWithTag("GameController").GetComponent<SCR_customVehicle>();
            }
        }
    }

    void Update()
    {
        if (mouseControl)
        {
            UpdateTouch();
        }
        else
        {
            // Each slot is polled separately. A slot whose inputSlot is -1 has no device.
            for (int i = 0; i < optionReady.Length; i++)
            {
                if (inputSlot[i] >= 0)
                {
                    UpdateOptionInput(i);
                }
            }
        }

        if (introCD > 0)
        {
            // MoveTowards stops exactly at 0, so the equality test below succeeds on one frame
            // only.
            introCD = Mathf.MoveTowards(introCD, 0, SCR_main.counterMult);

            if (introCD == 0)
            {
                NewScene(1);
            }
        }
    }

    /// <summary>
    /// Scans every binding of every row and returns the last row, which is the highest index, with
    /// any key held. Example: space (row 0) and a key bound on joystick 2 (row 2) both held gives
    /// 2. It returns -1 when nothing is held.
    /// </summary>
    public int InputListen()
    {
        int heldRow = -1;

        for (int i = 0; i < inputArray.Length; i++)
        {
            for (int j = 0; j < inputArray[i].Length; j++)
            {
                if (Input.GetKey(inputArray[i][j]))
                {
                    heldRow = i;
                }
            }
        }

        return heldRow;
    }

    /// <summary>
    /// Handles touches in two phases. When a touch begins, a hold icon under it on the first layer
    /// is told which finger holds it. When it ends, the finger is removed from touchList, and if it
    /// counted as a tap, each layer is raycast in turn and every non-hold icon hit gets NewTouch.
    /// </summary>
    void UpdateTouch()
    {
        Ray ray;
        RaycastHit hit;
        int g = 0;

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                ray = Camera.main.ScreenPointToRay(touch.position);
                touchList.Add(touch.fingerId);

                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask[0]))
                {
                    // The hit object's SCR_icon is used without a check, so every collider on
                    // these layers must carry one.
                    SCR_icon icon = hit.transform.GetComponent<SCR_icon>();

                    // Icons respond when the slot is ready. Action icons also respond when the
                    // slot is at 0.
                    if (optionReady[0] > 0 || icon.actionIcon > 0)
                    {
                        if (icon.optionHold)
                        {
                            icon.OptionHold(touch.fingerId);
                        }
                    }
                }
            }

            if (touch.phase == TouchPhase.Ended)
            {
                for (int i = 0; i < touchList.Count; i++)
                {
                    if (touchList[i] == touch.fingerId)
                    {
                        touchList.RemoveAt(i);
                    }
                }

                // Raycasts use the touch's final position, so a finger that slides off an icon
                // before lifting does not press it.
                if (touch.tapCount >= 1)
                {
                    ray = Camera.main.ScreenPointToRay(touch.position);

                    // Each mask is raycast separately, so one tap can press one icon on each of
                    // the two layers.
                    for (g = 0; g < layerMask.Length; g++)
                    {
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask[g]))
                        {
                            SCR_icon icon = hit.transform.GetComponent<SCR_icon>();

                            if (optionReady[0] > 0 || icon.actionIcon > 0)
                            {
                                if (!icon.optionHold)
                                {
                                    icon.NewTouch();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns one slot's axes and buttons into edge events. At state 2 it handles directions and
    /// confirm, and it presses a back button when no icon cancel ran. At state 1 it gives cancel to
    /// the current icon.
    /// </summary>
    void UpdateOptionInput(int i)
    {
        if (optionReady[i] == 2)
        {
            int[] dir = new int[2];
            // The cast truncates toward zero, so a partial analogue reading such as 0.7 counts as
            // no direction.
            dir[0] = (int)Input.GetAxisRaw("Horizontal_" + inputSlot[i]);
            dir[1] = (int)Input.GetAxisRaw("Vertical_" + inputSlot[i]);

            for (int j = 0; j < 2; j++)
            {
                // Holding a direction does not repeat. Example: a reading of 0, 1, 1, 0, 1 fires
                // on the second and fifth frames only. Going straight from 1 to -1 also fires.
                if (dirPressed[i][j] != dir[j])
                {
                    dirPressed[i][j] = dir[j];

                    if (dirPressed[i][j] != 0)
                    {
                        NewDirInput(i, j, dirPressed[i][j]);
                    }
                }
            }
        }

        // 0 means no new press, 1 means confirm and 2 means cancel. If both are pressed on the
        // same frame, the later loop pass wins, so cancel takes priority.
        int buttonInput = 0;

        for (int j = 0; j < inputStr.Length; j++)
        {
            // The row comes from inputSlot, so slot 0 with inputSlot 0 reads keyboard keys and
            // inputSlot 2 reads joystick 2.
            if (Input.GetKey(inputArray[inputSlot[i]][j]))
            {
                if (buttonPressed[i][j] == 0)
                {
                    buttonPressed[i][j] = 1;
                    buttonInput = j + 1;
                }
            }
            else
            {
                if (buttonPressed[i][j] == 1)
                {
                    buttonPressed[i][j] = 0;
                }
            }
        }

        if (optionReady[i] == 2)
        {
            if (buttonInput == 1)
            {
                optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].OptionSelect();
            }
        }

        bool backOperated = false;
        if (optionReady[i] == 1)
        {
            if (buttonInput == 2)
            {
                if (optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].canCancel)
                {
                    // Only icons whose canCancel is set are asked. Their result tells the block
                    // below whether back was already handled.
                    backOperated = optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].Cancel();
                }
            }
        }

        // An icon's Cancel sets optionReady to 2, so after a cancel above this block runs with
        // backOperated true and does not also press back.
        if (optionReady[i] == 2)
        {
            // Only slot 0 presses back. It does so by finding an active back button through
            // OptionCycle.
            if (i == 0 && buttonInput == 2 && !backOperated)
            {
                OptionCycle(0, i);
            }
        }
    }

    /// <summary>
    /// The vertical reading is negated before it becomes a row step, so a reading of +1 moves to a
    /// lower row index.
    /// </summary>
    void NewDirInput(int i, int axis, int dirInput)
    {
        if (axis == 0)
        {
            OptionSearch(i, dirInput, 0);
        }
        if (axis == 1)
        {
            OptionSearch(i, 0, -dirInput);
        }
    }

    /// <summary>
    /// Steps the cursor one cell in the given direction, wrapping at the grid edges. Within the new
    /// row it then scans rightward, wrapping, from that column to the first non-null cell. It
    /// accepts the cell only if it is non-null and its locked value is below 2, and otherwise keeps
    /// stepping. Row width is read from row 0; OptionGridSetup makes all rows equally wide.
    /// </summary>
    void OptionSearch(int i, int dirX, int dirY)
    {
        bool found = false;

        int[] currentOld = { optionCurrent[i][0], optionCurrent[i][1] };

        while (!found)
        {
            optionCurrent[i][0] += dirY;
            optionCurrent[i][1] += dirX;

            // Wraps by a single step. Example: with 3 rows, moving down from row 2 gives 3, which
            // becomes 0, and moving up from row 0 gives -1, which becomes 2.
            if (optionCurrent[i][0] == optionGrid[i].Length)
            {
                optionCurrent[i][0] = 0;
            }
            if (optionCurrent[i][0] == -1)
            {
                optionCurrent[i][0] = optionGrid[i].Length - 1;
            }
            if (optionCurrent[i][1] == optionGrid[i][0].Length)
            {
                optionCurrent[i][1] = 0;
            }
            if (optionCurrent[i][1] == -1)
            {
                optionCurrent[i][1] = optionGrid[i][0].Length - 1;
            }

            bool findNext = true;
            int scanStart = optionCurrent[i][1];
            int foundAt = optionCurrent[i][1];

            while (findNext)
            {
                // Unity objects convert to false when null or destroyed, so empty cells fail this
                // test.
                if (optionGrid[i][optionCurrent[i][0]][foundAt])
                {
                    optionCurrent[i][1] = foundAt;
                    findNext = false;
                }
                else
                {
                    foundAt++;

                    if (foundAt == optionGrid[i][0].Length)
                    {
                        foundAt = 0;
                    }
                    // A full circle without finding an icon leaves the column where it landed. The
                    // check below then fails and the outer loop steps again.
                    if (foundAt == scanStart)
                    {
                        findNext = false;
                    }
                }
            }

            if (optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]])
            {
                if (optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].locked < 2)
                {
                    // The old cell is unhighlighted before the new one is highlighted, so only one
                    // cell per slot stays lit.
                    optionGrid[i][currentOld[0]][currentOld[1]].OptionHighlight(false);
                    optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].OptionHighlight(true);
                    found = true;
                }
            }
        }

        // During character select with several local players, landing on a cell that another
        // player's cursor holds makes the search continue one more step in the same direction.
        if (SCR_menu.cSelectOn && SCR_main.localPlayerTotal > 1)
        {
            bool same = false;

            for (int j = 0; j < SCR_main.localPlayerTotal; j++)
            {
                if (j != i)
                {
                    if (optionCurrent[i][0] == optionCurrent[j][0] &&
						optionCurrent[i][1] == optionCurrent[j][1])
                    {
                        same = true;
                    }
                }
            }

            if (same)
            {
                OptionSearch(i, dirX, dirY);
            }
        }

        // The sound plays only when the cursor actually moved. Wrapping back to the starting cell,
        // as in a row with a single icon, stays silent.
        if (currentOld[0] != optionCurrent[i][0] || currentOld[1] != optionCurrent[i][1])
        {
            SCR_soundControl.PlayMenuSound(4);
        }
    }

    /// <summary>
    /// Does nothing under touch control. It stores the cursor as {yy, xx} and highlights that cell
    /// without unhighlighting the previous one.
    /// </summary>
    public static void ForceOptionLocation(int i, int xx, int yy)
    {
        if (!mouseControl)
        {
            optionCurrent[i] = new int[] { yy, xx };

            optionGrid[i][optionCurrent[i][0]][optionCurrent[i][1]].OptionHighlight(true);
        }
    }

    /// <summary>
    /// With com 0, each active back button found first clears every highlight (com 1) and then is
    /// selected. With com 1, highlighting is turned off on every icon in the slot's grid.
    /// </summary>
    void OptionCycle(int com, int i)
    {
        for (int j = 0; j < optionGrid[i].Length; j++)
        {
            for (int k = 0; k < optionGrid[i][j].Length; k++)
            {
                if (optionGrid[i][j][k])
                {
                    SCR_icon icon = optionGrid[i][j][k];

                    if (com == 0)
                    {
                        if (icon.isBackButton && icon.isActive)
                        {
                            OptionCycle(1, i);
                            icon.OptionSelect();
                        }
                    }
                    if (com == 1)
                    {
                        icon.OptionHighlight(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Needs OptionGridSetup for inputID with a grid large enough for gridX and gridY, and StartUp
    /// for optionObj. The icon is stored at [inputID][gridY][gridX], which makes it reachable by
    /// keyboard navigation.
    /// </summary>
    public static SCR_icon CreateOption(string str, int optionSlot, int optionSound, Vector2 pos, Vector2 anchor, int optionAction, int inputID, int gridX, int gridY)
    {
        SCR_icon icon;

        GameObject obj = Instantiate(optionObj[optionSlot], Vector3.zero, Quaternion.identity) as GameObject;
        icon = obj.GetComponent<SCR_icon>();
        icon.StartUpOption(str, optionAction, optionSound, inputID);
        icon.StartUp(pos, anchor);

        optionGrid[inputID][gridY][gridX] = icon;

        return icon;
    }

    /// <summary>
    /// Creates gridY rows of gridX empty cells each. The equal row widths are what the column wrap
    /// in OptionSearch relies on.
    /// </summary>
    public static void OptionGridSetup(int i, int gridX, int gridY)
    {
        optionGrid[i] = new SCR_icon[gridY][];

        for (int j = 0; j < optionGrid[i].Length; j++)
        {
            optionGrid[i][j] = new SCR_icon[gridX];
        }
    }

    /// <summary>
    /// With com true and keyboard control, the first non-null cell in row-major order is
    /// highlighted and becomes the cursor. With com false the slot is set to state 0. This method
    /// never sets the ready state to 2; ResetOptions does that.
    /// </summary>
    public static void OptionGridInitiate(int i, bool com)
    {
        if (com)
        {
            if (!mouseControl)
            {
                bool startOption = false;

                for (int j = 0; j < optionGrid[i].Length; j++)
                {
                    for (int k = 0; k < optionGrid[i][j].Length; k++)
                    {
                        if (!startOption)
                        {
                            if (optionGrid[i][j][k])
                            {
                                optionGrid[i][j][k].OptionHighlight(true);
                                optionCurrent[i] = new int[] { j, k };

                                startOption = true;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            optionReady[i] = 0;
        }
    }

    public static void DisableAllInput()
    {
        for (int i = 0; i < optionReady.Length; i++)
        {
            optionReady[i] = 0;
        }
    }

    /// <summary>
    /// Resets every icon in the slot's grid and then makes the slot ready (state 2) for navigation
    /// and confirm.
    /// </summary>
    public static void ResetOptions(int i)
    {
        for (int j = 0; j < optionGrid[i].Length; j++)
        {
            for (int k = 0; k < optionGrid[i][j].Length; k++)
            {
                if (optionGrid[i][j][k])
                {
                    optionGrid[i][j][k].ResetOption();
                }
            }
        }

        optionReady[i] = 2;
    }

    /// <summary>
    /// Uses option prefab 8 with action 54. OptionAction maps 54 to MessageFinished on the scene's
    /// SCR_firstPlay. In the menu scene the box goes on layer 16, which only completed taps
    /// raycast.
    /// </summary>
    public static SCR_icon CreateMessageBox(string str, Vector2 pos, Vector2 anchor)
    {
        SCR_icon icon;

        GameObject obj = Instantiate(optionObj[8], Vector3.zero, Quaternion.identity) as GameObject;
        icon = obj.GetComponent<SCR_icon>();

        if (SCR_main.gotoScene == "menu")
        {
            obj.layer = 16;
        }

        icon.SetupMessage();
        icon.StartUpOption(str, 54, 0, 0);
        icon.StartUp(pos, anchor);
        icon.SetFlashLimit(1);

        return icon;
    }

    /// <summary>
    /// Needs swipeAction and swipeOptionStr to be set, with swipeOptionCurrent inside their range.
    /// It makes two arrows and three entries: slot 0 shows the next entry, slot 1 the current one
    /// and slot 2 the previous one, each index wrapped by CreateSwipeOption.
    /// </summary>
    public static void InitiateSwipeOption()
    {
        int i = 0;

        swipeOn = true;
        swipeMoveReady = true;

        swipeOption = new SCR_icon[3];
        menuArrow = new SCR_icon[2];

        int[] arrowLocation = { -1, 1 };

        i = 0;
        while (i < 2)
        {
            GameObject arrow = Instantiate(menuArrowObj, Vector3.zero, Quaternion.identity) as GameObject;
            menuArrow[i] = arrow.GetComponent<SCR_icon>();
            // Multiplying the base x scale by -1 mirrors the left arrow; the right arrow keeps its
            // scale.
            menuArrow[i].scaleBase[0] *= arrowLocation[i];

            menuArrow[i].StartUpOption(null, 1000, 0, 0);
            menuArrow[i].StartUp(new Vector2(arrowOffsetX * arrowLocation[i], 0), new Vector2(0.5f, 0.5f));
            menuArrow[i].SetFlashLimit(1);
            menuArrow[i].SetSwipe(arrowLocation[i]);

            i++;
        }

        CreateSwipeOption(swipeOptionCurrent + 1, 0);
        CreateSwipeOption(swipeOptionCurrent, 1);
        CreateSwipeOption(swipeOptionCurrent - 1, 2);

        // Moves the first three entries straight to their targets, so they do not slide in from
        // the off-screen spawn point that CreateSwipeOption gives outer slots.
        swipeOption[0].transform.position = swipeOption[0].posTarget;
        swipeOption[1].transform.position = swipeOption[1].posTarget;
        swipeOption[2].transform.position = swipeOption[2].posTarget;

        swipeOptionText = SCR_gui.CreateText(string.Empty, new Vector2(0, -0.19f), new Vector2(0.5f, 0.5f), "white", "middle", 2, 99);
        swipeOptionText.AlterText(swipeOptionStr[swipeOptionCurrent]);
    }

    public static void RemoveSwipeOption()
    {
        // The swipeOn guard makes a call without a live carousel do nothing.
        if (swipeOn)
        {
            int i = 0;

            swipeOn = false;
            swipeMoveReady = false;

            i = 0;
            while (i < swipeOption.Length)
            {
                swipeOption[i].Kill();
                i++;
            }
            i = 0;
            while (i < menuArrow.Length)
            {
                menuArrow[i].Kill();
                i++;
            }

            swipeOptionText.Kill();
        }
    }

    /// <summary>
    /// swipeDir is expected to be +1 or -1, and the index wraps at both ends. Example: with 5
    /// actions and current 4, +1 gives 0, and the new slot 0 entry shows action 1. Every entry's
    /// slot shifts by swipeDir, so the entry pushed to slot 3 or -1 gets an off-screen target.
    /// </summary>
    public static void SwipeAction(int swipeDir)
    {
        if (swipeMoveReady)
        {
            swipeOptionCurrent += swipeDir;

            if (swipeOptionCurrent < 0)
            {
                swipeOptionCurrent = swipeAction.Length - 1;
            }
            if (swipeOptionCurrent == swipeAction.Length)
            {
                swipeOptionCurrent = 0;
            }

            swipeMoveReady = false;

            // New targets are set before the array is reordered, while each index still matches
            // the entry's old slot.
            for (int i = 0; i < 3; i++)
            {
                swipeOption[i].swipeSlot += swipeDir;
                SetSwipeOptionPos(swipeOption[i]);

            }

            // The entry formerly in swipeOption[2] has moved to slot 3 and is overwritten in the
            // array here. A new entry then fills the slot left empty at the other end.
            if (swipeDir == 1)
            {
                swipeOption[2] = swipeOption[1];
                swipeOption[1] = swipeOption[0];
                CreateSwipeOption(swipeOptionCurrent + 1, 0);
            }
            else if (swipeDir == -1)
            {
                swipeOption[0] = swipeOption[1];
                swipeOption[1] = swipeOption[2];
                CreateSwipeOption(swipeOptionCurrent - 1, 2);
            }

            swipeOptionText.AlterText(swipeOptionStr[swipeOptionCurrent]);
        }
    }

    /// <summary>
    /// Wraps the index by one step only, so o must be in the range -1 to swipeAction.Length, as the
    /// callers' current ±1 values are. Outer slots spawn at double spacing, and with mover set they
    /// travel to the target that SetSwipeOptionPos gives.
    /// </summary>
    static void CreateSwipeOption(int o, int oSlot)
    {
        if (o < 0)
        {
            o = swipeAction.Length - 1;
        }
        if (o == swipeAction.Length)
        {
            o = 0;
        }

        GameObject obj = Instantiate(optionObj[3], Vector3.zero, Quaternion.identity) as GameObject;
        swipeOption[oSlot] = obj.GetComponent<SCR_icon>();
        swipeOption[oSlot].StartUpOption(null, swipeAction[o], 2, 0);
        swipeOption[oSlot].StartUp(new Vector2(0, 0), new Vector2(0.5f, 0.5f));
        swipeOption[oSlot].swipeSlot = oSlot;
        swipeOption[oSlot].mover = true;

        SetSwipeOptionPos(swipeOption[oSlot]);

        if (oSlot == 0)
        {
            swipeOption[oSlot].transform.position = new Vector3(swipeOptionSpacing[0]*2f, 0, 0);
        }
        if (oSlot == 2)
        {
            swipeOption[oSlot].transform.position = new Vector3(swipeOptionSpacing[2]*2f, 0, 0);
        }

        if (SCR_main.gotoScene == "menu")
        {
            if (swipeAction[o] == 1)
            {
                swipeOption[oSlot].AddIcon(1);
            }
            if (swipeAction[o] == 10)
            {
                swipeOption[oSlot].AddIcon(3);
            }
            if (swipeAction[o] == 8)
            {
                swipeOption[oSlot].AddIcon(6);
            }
            if (swipeAction[o] == 5)
            {
                swipeOption[oSlot].AddIcon(17);
            }
            if (swipeAction[o] == 2)
            {
                swipeOption[oSlot].AddIcon(5);
            }

            // Action codes 200 to 249 are courses. The course icon texture is taken from
            // courseIconTex[code - 200], so code 203 uses texture 3.
            if (swipeAction[o] >= 200 && swipeAction[o] < 250)
            {
                swipeOption[oSlot].AddIcon(18);
                swipeOption[oSlot].icon.renderer.material.mainTexture = SCR_gui.courseIconTex[swipeAction[o] - 200];
            }
        }
    }

    /// <summary>
    /// Slots 0 to 2 get their spacing position, with the centre slot styled by AlterSwipeOption(0)
    /// and the side slots by 1. Slot -1 goes to +24.4, and any other out-of-range slot, such as 3,
    /// goes to -24.4.
    /// </summary>
    static void SetSwipeOptionPos(SCR_icon sw)
    {

        if (sw.swipeSlot >= 0 && sw.swipeSlot < 3)
        {
            sw.posTarget = new Vector3(swipeOptionSpacing[sw.swipeSlot], 0, 0);

            if (sw.swipeSlot == 1)
            {
                sw.AlterSwipeOption(0);
            }
            else
            {
                sw.AlterSwipeOption(1);
            }
        }
        else
        {
            if (sw.swipeSlot == -1)
            {
                sw.posTarget = new Vector3(swipeOptionSpacing[0] * 2f, 0, 0);
            }
            else
            {
                sw.posTarget = new Vector3(swipeOptionSpacing[2] * 2f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Tests each code separately rather than with else-if. Codes 54 to 59, 2000, 2001, 2500, 2501,
    /// 3000 and 10000 to 14999 apply in any scene. Other codes mean different things in the custom
    /// vehicle scene than elsewhere, so 0 opens menu 0 in the menu but changes vehicle there.
    /// </summary>
    public void OptionAction(int com)
    {
        if (com == 54)
        {
            if (SCR_main.gotoScene == "stage")
            {
                stage.GetComponent<SCR_firstPlay>().MessageFinished();
            }

            if (SCR_main.gotoScene == "menu")
            {
                menu.GetComponent<SCR_firstPlay>().MessageFinished();
            }
        }

        if (com == 55)
        {
            shop.MoreCoins();
        }
        if (com == 56)
        {
            shop.AttemptToPurchase();
        }
        if (com == 57)
        {
            shop.ItemCancelled(false);
        }

        if (com == 58)
        {
            shop.BackButtonPressed();
        }
        if (com == 59)
        {
            if (SCR_main.gotoScene == "menu")
            {
                menu.BuyCoins();
            }

            if (SCR_main.gotoScene == "custom vehicle")
            {
                customVehicle.BuyCoins();
            }
        }

        // The code packs 10000 + category × 100 + item, so with itemCategory 2 the code 10205
        // selects item 5.
        if (com >= 10000 && com < 15000)
        {
            int itemIndex = com - ((shop.itemCategory * 100) + 10000);
            shop.FinishMenu();
            shop.itemCurrent = itemIndex;
            shop.DisplayItem();
        }

        if (com == 2000)
        {
            shop.ShiftItems(-1);
        }
        if (com == 2001)
        {
            shop.ShiftItems(1);
        }

        if (com == 2500)
        {
            shop.AttemptToRestorePurchases();
        }
        if (com == 2501)
        {
            shop.CancelConnecting();
        }

        if (com == 3000)
        {
            UniRate.Instance.RateIfNetworkAvailable();
        }

        if (SCR_main.gotoScene != "custom vehicle")
        {
            if (com == 0)
            {
                menu.NewMenu(0);
            }

            if (com == 1)
            {
                SCR_main.localPlayerTotal = 1;
                menu.NewMenu(1);
            }

            if (com == 2)
            {
                menu.NewMenu(2);
            }
            if (com == 3)
            {
                menu.NewMenu(3);
            }
            if (com == 4)
            {
                menu.NewMenu(4);
            }

            if (com == 6)
            {
                menu.NewMenu(6);
            }
            // Resetting swipeOptionCurrent makes the carousel in the next scene start at entry 0.
            if (com == 8)
            {
                menu.FinishMenu();
                SCR_main.gotoScene = "custom vehicle";
                swipeOptionCurrent = 0;
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
            }
            if (com == 9)
            {
                menu.FinishMenu();
                SCR_main.gotoScene = "title";
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
            }
            if (com == 10)
            {
                SCR_main.localPlayerTotal = 1;
                // Marking slots 1 to 3 as -1 makes Update stop polling them.
                inputSlot[1] = -1;
                inputSlot[2] = -1;
                inputSlot[3] = -1;
                menu.NewMenu(10);
            }

            if (com == 11)
            {
                // Codes 11 to 13 set the race mode and then reuse code 15 to open menu 50.
                SCR_main.raceMode = SCR_main.RACEMODE_GRANDPRIX;
                OptionAction(15);
            }
            if (com == 12)
            {
                SCR_main.raceMode = SCR_main.RACEMODE_VS;
                OptionAction(15);
            }
            if (com == 13)
            {
                SCR_main.raceMode = SCR_main.RACEMODE_TIMETRIAL;
                OptionAction(15);

            }

            if (com == 15)
            {
                swipeOptionCurrent = 0;
                menu.NewMenu(50);
            }

            if (com == 16)
            {
                menu.NewMenu(11);
            }
            if (com == 17)
            {
                menu.NewMenu(60);
            }
            if (com == 18)
            {
                menu.FinishMenu();
                SCR_main.gotoScene = "stage";
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);

                // A grand prix is initiated only after FadeOut and the scene change have been
                // requested.
                if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
                {
                    SCR_main.InitiateGrandPrix();
                }
				
				MKEvent.TrackEvent(MKEvent.Race.RaceType.Started);
            }
            if (com == 19)
            {
                menu.BuyNitro();
            }

            if (com == 20)
            {
                menu.CharacterSelected(false, 0);
            }
            if (com == 21)
            {
                menu.CharacterSelected(true, 0);
            }

            if (com == 22)
            {
                menu.BuyCharacter();
            }

            if (com == 24)
            {
                SCR_main.raceMode = SCR_main.RACEMODE_VS;
                SCR_main.gotoScene = "stage";
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
            }

            if (com == 25)
            {
                SCR_menu.menuReady = 0;
                SCR_main.gotoScene = "menu";
                SCR_main.FadeOut(2);
                SCR_soundControl.FadeOutMusic(2);
            }

            // Codes 30 to 39 pick a track as (code - 30) × 10, so 32 selects track 20, and then
            // start the race through code 18.
            if (com >= 30 && com < 40)
            {
                SCR_main.track = (com - 30) * 10;
                OptionAction(18);
            }

            if (com == 100)
            {
                stage.PausePressed(playerInput);
            }
            if (com == 101)
            {
                stage.RemoveMenu();
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
                if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
                {
                    SCR_main.InitiateGrandPrix();
                }
				
				string track = SCR_main.TrackName;
				MKEvent.TrackEvent(MKEvent.Race.Track(track).Retry);
				MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
            }

            if (com == 102)
            {
                // The menuReady value depends on race mode, so each mode returns to a different
                // menu. VS sets it only while TutorialStep is nonzero, otherwise leaving the
                // current value.
                SCR_main.gotoScene = "menu";
                swipeOptionCurrent = 0;
                if (SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
                {
                    SCR_menu.menuReady = 50;
                }
                if (SCR_main.raceMode == SCR_main.RACEMODE_VS)
                {
                    if (MKPlayer.Instance.TutorialStep != 0)
                    {
                        SCR_menu.menuReady = 30;
                    }
                }
                if (SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL)
                {
                    SCR_menu.menuReady = 6;
                }
                stage.RemoveMenu();
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
				
				string track = SCR_main.TrackName;
				MKEvent.TrackEvent(MKEvent.Race.Track(track).Quit);
				MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
            }


            if (com == 120)
            {
                stage.FinishResultTable(0);
            }
            if (com == 121)
            {
                stage.FinishResultTable(1);
            }
            if (com == 122)
            {
                stage.FinishResultTable(2);
            }
            if (com == 123)
            {
                stage.FinishResultTable(3);
            }

            // Course codes start the race when the index is below trackTotal and open menu 60
            // through code 17 otherwise. Example: with trackTotal 8, code 203 races track 3 and
            // code 209 opens menu 60.
            if (com >= 200 && com < 250)
            {
                int trackIndex = com - 200;
                if (trackIndex < SCR_main.trackTotal)
                {
                    SCR_main.track = trackIndex;
                    OptionAction(18);
                }
                else
                {
                    OptionAction(17);
                }
            }

            // Saves game data right after the selected course changes.
            if (com >= 300 && com < 350)
            {
                menu.SetSelectedCourse(com - 300);
				MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
            }
			
			if(com == 400) //previous vehicle
			{
				menu.ChangeVehicle(0, -1);
			}
			
			if(com == 401) // next vehicle
			{
				menu.ChangeVehicle(0, 1);
			}
			
        }
        else if (SCR_main.gotoScene == "custom vehicle")
        {
            if (com == 0)
            {
                customVehicle.ChangeVehicle(-1);
            }
            if (com == 1)
            {
                customVehicle.ChangeVehicle(1);
            }
            if (com == 5)
            {
                customVehicle.UpgradeScreenFinish();
            }
            if (com == 7)
            {
                customVehicle.UpgradeConfirm();
            }
            if (com == 8)
            {
                OptionAction(5);
            }
            // Codes 10 to 14 open upgrade screen 0 to 4, and codes 20 to 24 select part category 0
            // to 4.
            if (com >= 10 && com < 15)
            {
                customVehicle.GotoUpgradeScreen(com - 10);
            }

            if (com >= 20 && com < 25)
            {
                customVehicle.PartCategorySelected(com - 20);
            }

            if (com == 30)
            {
                customVehicle.ChangeTire(-1);
            }
            if (com == 31)
            {
                customVehicle.ChangeTire(1);
            }

            if (com == 32)
            {
                customVehicle.ChangeAccessory(-1);
            }
            if (com == 33)
            {
                customVehicle.ChangeAccessory(1);
            }

            // Picks a vehicle by code - 60 and then opens custom vehicle menu 10.
            if (com >= 60 && com < 70)
            {
                customVehicle.SetVehicle(com - 60);
                customVehicle.NewMenu(10);
            }

            if (com == 50)
            {
                customVehicle.SaveVehicle();
                customVehicle.FinishMenu(-1);
                // Returns to the menu with the carousel on entry 2.
                swipeOptionCurrent = 2;
                SCR_main.gotoScene = "menu";
                SCR_main.FadeOut(0);
                SCR_soundControl.FadeOutMusic(0);
            }

            if (com == 51)
            {
                customVehicle.ChangeColour();
            }

            if (com == 83)
            {
                customVehicle.NewMenu(10);
            }

            if (com == 80)
            {
                customVehicle.NewMenu(15);
            }

            // Codes 100 to 199 buy category 0, 200 to 299 category 1, and 300 to 999 category 2.
            // Example: 215 buys part 15 of category 1, and 450 buys part 150 of category 2.
            if (com >= 100 && com < 1000)
            {
                int[] partID;

                if (com >= 100 && com < 200)
                {
                    partID = new int[] { 0, com - 100 };
                }
                else if (com >= 200 && com < 300)
                {
                    partID = new int[] { 1, com - 200 };
                }
                else
                {
                    partID = new int[] { 2, com - 300 };
                }
                customVehicle.BuyPart(partID[0], partID[1]);

            }
        }
    }

	/// <summary>
	/// Gives slot com the device row newInput. Any other slot already on that row takes com's old
	/// row, so the two swap and no row is shared. Example: {0,1,2,3} with SetInput(0, 2) becomes
	/// {2,1,0,3}. Player preferences are saved afterwards.
	/// </summary>
	private static void SetInput(int com, int newInput)
	{
		int oldInput = inputSlot[com];
		for (int i = 0; i < inputSlot.Length; i++)
		{
			if (i != com)
			{
				if (inputSlot[i] == newInput)
				{
					inputSlot[i] = oldInput;
				}
			}
		}
		inputSlot[com] = newInput;
		MKPlayerPreferences.Instance.Save();
	}

	public void OptionChange(int action, int i)
	{
        switch (action)
        {
            case 1: break;
            // Actions 2 and 3 both map to ChangeSoundSetting, as 0 and 1.
            case 2:
            case 3:
                SCR_soundControl.ChangeSoundSetting(action-2);
                break;
            case 4: ChangeTiltSensitivity(); break;
            case 5: ChangeControlType(); break;
            case 6: SCR_main.ChangeDifficulty(); break;
            case 10: menu.MultiplayerNotReady(); break;
        }
    }

    /// <summary>
    /// Cycles 0, 1, 2 and back to 0, matching the three entries of tiltMult and tiltSensitivityStr.
    /// The new value is saved at once.
    /// </summary>
    void ChangeTiltSensitivity()
    {
        tiltSensitivity++;
        if (tiltSensitivity == 3)
        {
            tiltSensitivity = 0;
        }
		
		MKPlayerPreferences.Instance.Save();
    }

    /// <summary>
    /// Toggles between 1 and 0. The tracked event reports the new setting, since the string is read
    /// after the change.
    /// </summary>
    void ChangeControlType()
    {
        controlType++;
        if (controlType == 2)
        {
            controlType = 0;
        }
		
		MKEvent.TrackEvent(MKEvent.Settings.ChangedControlType(ControlTypeAsString));
		
		MKPlayerPreferences.Instance.Save();
    }

    /// <summary>
    /// Forwards to menu, which NewScene sets only when the menu scene was entered.
    /// </summary>
    public void CharacterSelected(bool com, int i)
    {
        menu.CharacterSelected(com, i);
    }

    public void VehicleSelected(bool com, int i)
    {
        menu.VehicleSelected(com, i);
    }

    public void SwipeInput(int swipeX, int swipeY)
    {
        // In a race a vertical swipe uses the held item: up fires it ahead, down behind.
        if (stage && swipeY != 0)
        {
            stage.SwipeItem(swipeY);
        }

        // Shop and carousel swipes need slot 0 in state 2, while the stage swipe above ignores
        // that state.
        if (optionReady[0] == 2)
        {
            if (shop)
            {
                if (swipeY == 1)
                {
                    shop.ShiftItems(1);
                }
                if (swipeY == -1)
                {
                    shop.ShiftItems(-1);
                }
            }

            if (swipeOn && swipeX != 0)
            {
                // The sign is reversed: a swipe with swipeX 1 becomes SwipeAction(-1), which moves
                // entries toward lower slots and a higher x.
                SwipeAction(-swipeX);
            }
        }
    }

}
