/*
 * Shows a flat sprite on the screen plane that eases its scale and alpha toward target values each
 * frame, and can also act as a menu or in-game button with a text label and a child option icon.
 * StartUp places it, and StartUpOption links it to the input controller and creates the label. A
 * press goes through NewTouch or OptionSelect, which start a flash; when the flash count runs out,
 * UpdateFlash runs the option's action, cancel, option-changer and item handling. Static fields on
 * SCR_input (optionReady, optionGrid, iconPressed) are shared with other icons to decide which
 * player's options accept input. Kill starts a fade-out, and UpdateAlpha calls Remove once alpha
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class SCR_icon : MonoBehaviour {
	
	/// <summary>
	/// pos is in world units, 20 per normalized unit (StartUp multiplies by 20, and SCR_iconSlider
	/// writes it the same way); posBase keeps the unscaled value.
	/// </summary>
	[HideInInspector] public Vector2 pos;
	[HideInInspector] public Vector2 posBase;
	/// <summary>
	/// anchor is centred on the screen: (normalized anchor - 0.5) * 20, so (0.5, 0.5) gives (0, 0)
	/// and (1, 0) gives (10, -10).
	/// </summary>
	[HideInInspector] public Vector2 anchor;
	[HideInInspector] public Vector2 anchorBase;
	/// <summary>
	/// scale[0] is the current scale and scale[1] the target that Update eases toward; it stays
	/// null until StartUp runs.
	/// </summary>
	[HideInInspector] public float[] scale;
	
	private SCR_input input;
	
	private SCR_spriteAnimated anim;
	private SCR_playerControl playerControl;
	
	public Texture[] texArray = new Texture[1];
	[HideInInspector] public float scaleMult = 1;
	
	/// <summary>
	/// DisplayScale puts the first entry into local x and the second into local z; local y stays 1.
	/// </summary>
	public float[] scaleBase = new float[2];
	
	private Color colour;
	/// <summary>
	/// Index 0 is the resting colour and index 1 the flash colour used by NewFlash; the alpha
	/// stored here is ignored because DisplayAlpha replaces it.
	/// </summary>
	public Color[] colourArray = new Color[]{new Color(0.5f, 0.5f, 0.5f, 0)};
	
	public float alphaMult = 1;
	
	/// <summary>
	/// In scaleSpeed and alphaSpeed, index 0 is used while appearing and index 1 once Kill has set
	/// fading.
	/// </summary>
	private float[] scaleSpeed = new float[]{4, 4};
	/// <summary>
	/// alpha[0] is current and alpha[1] is the target; starting at 0 makes a new icon fade in.
	/// </summary>
	private float[] alpha = new float[]{0, 1};
	private float[] alphaSpeed = new float[]{1, 1};
	
	public float scaleInitial = 1;
	public float scaleDeath = 1;
	
	/// <summary>
	/// Counted in seconds; 0 means the icon is never killed automatically.
	/// </summary>
	private float lifeSpan;
	
	private bool fading;
	
	public float zDefault;
	
	[HideInInspector] public SCR_text text;
	private bool isOption;
	[HideInInspector] public bool isBackButton;
	public float[] textOffset;
	
	private int inputID;
	
	[HideInInspector] public int action;
	[HideInInspector] public bool isActive;
	private int flashLimit = 3;
	private int flashTotal;
	private float flashCounter;
	private bool flashOn;
	
	/// <summary>
	/// -1 means no finger is holding this icon.
	/// </summary>
	private int fingerID = -1;
	
	[HideInInspector] public bool canCancel;
	private bool cancelable;
	/// <summary>
	/// selectCurrent counts presses; completion handling only runs when it reaches selectTotal.
	/// </summary>
	private int selectCurrent;
	private int selectTotal = 1;
	private int optionChanger;
	
	[HideInInspector] public SCR_optionIcon icon;
	
	/// <summary>
	/// 0 is normal, 2 greys the icon and its text; OptionSelect only accepts a press when it is 0.
	/// </summary>
	[HideInInspector] public int locked;
	
	private int soundType;
	
	[HideInInspector] public bool optionHold;
	[HideInInspector] public bool isArrow;
	
	private int swipe;
	
	/// <summary>
	/// Indexed by the value passed to AlterSwipeOption, so only 0 (scale 2.6) and 1 (scale 2) are
	/// valid.
	/// </summary>
	private static float[] swipeScale = new float[]{2.6f, 2};
	
	 private SCR_itemHandler itemHandler;
	[HideInInspector] public int actionIcon;
	[HideInInspector] public bool highlighter;
	
	[HideInInspector] public bool mover;
	[HideInInspector] public Vector3 posTarget;
	
	/// <summary>
	/// For a mover, a slot outside 0..2 means the icon is removed when it reaches posTarget.
	/// </summary>
	[HideInInspector] public int swipeSlot;
	
	[HideInInspector] public bool isMessage;
	
	void Awake () {
		
		// Frame 0 is shown at once on the animated sprite, if one is attached.
		if(GetComponent<SCR_spriteAnimated>()){
			anim = GetComponent<SCR_spriteAnimated>();
		}
		
		SetFrame(0);
		
	}
	
	/// <summary>
	/// Example: _pos (1, 2) and _anchor (1, 0) give pos (20, 40) and anchor (10, -10). Scale starts
	/// at scaleInitial and eases to 1.
	/// </summary>
	public void StartUp(Vector2 _pos, Vector2 _anchor){
		
		pos = _pos * 20f;
		posBase = _pos;
		
		anchor = new Vector2((_anchor.x - 0.5f) * 20f,
							 (_anchor.y - 0.5f) * 20f);
		anchorBase = _anchor;
		
		scale = new float[]{scaleInitial, 1};
		
		SetTexture(0);
		SetColour(0);
		
		SetScale();
		
	}
	
	public void StartUpOption(string str, int _action, int _soundType, int _inputID){
		
		// The input controller is found through the object tagged "Main"; Cancel and UpdateFlash
		// call it.
		input = GameObject.FindWithTag("Main").GetComponent<SCR_input>();
		
		inputID = _inputID;
		
		isOption = true;
		action = _action;
		
		soundType = _soundType;
		
		if(str != null){
			
			string align = "middle";
			int fontStyle = 1;
			
			// Messages get font style 0 and a 28 character wrap limit instead of the default 1.
			if(isMessage){
				align = "middle";
				fontStyle = 0;
			}
			
			// The label is created at the origin; UpdatePos later places it using textOffset.
			// SetupMessage must be called before this method for the message style to apply.
			text = SCR_gui.CreateText(str, new Vector2(0, 0), new Vector2(0, 0), "white", align, fontStyle, 10);
			text.SetTarget();
			
			// The label uses the icon's layer so the same camera draws both.
			text.gameObject.layer = gameObject.layer;
			
			if(isMessage){
				text.SetCharacterLimit(28);
			}
			
		}
		
		// Un-highlighting also resets selectCurrent and shows frame 0.
		OptionHighlight(false);
		
	}
	
	public void SetupMessage(){
		// Time is paused only on the stage scene; messageOn makes NewTouch ignore every other icon
		// until the message's flash ends.
		if(SCR_main.gotoScene == "stage"){
			Time.timeScale = 0;
		}
		
		isMessage = true;
		SCR_main.messageOn = true;
	}
	
	public void SetLock(int newLock){
		
		// Repeating the same value does nothing. Lock 1 changes neither colour nor text but still
		// blocks OptionSelect; lock 2 uses a fixed dark grey.
		if(newLock != locked){
			
			locked = newLock;
			
			if(locked == 0){
				SetColour(0);
				if(text){
					text.SetColour("white");
				}
			}
			
			if(locked == 2){
				colour = new Color(0.3f, 0.3f, 0.3f, 0);
				DisplayAlpha();
				
				if(text){
					text.SetColour("grey");
				}
			}
			
		}
		
	}
	
	public void SetAction(int _action){
		action = _action;
	}
	
	public void SetActionIcon(int _actionIcon){
		actionIcon = _actionIcon;
		SetFrame(0);
	}
	
	public void SetLifespan(float _lifeSpan){
		lifeSpan = _lifeSpan;
	}
	
	public void SetSelectTotal(int _selectTotal){
		selectTotal = _selectTotal;
	}
	
	public void SetFlashLimit(int _flashLimit){
		flashLimit = _flashLimit;
	}
	
	public void SetCancel(bool _cancelable){
		cancelable = _cancelable;
	}
	
	public void SetSwipe(int _swipe){
		swipe = _swipe;
	}
	
	public void AlterSwipeOption(int com){
		// Sets the target size and the lock together: 0 gives a large unlocked option, 1 a smaller
		// one that cannot be pressed.
		scale[1] = swipeScale[com];
		SetLock(com);
	}
	
	public void SetOptionChanger(int com){
		optionChanger = com;
		SetChangerText();
	}
	
	public void SetPlayerControl(SCR_playerControl _playerControl){
		playerControl = _playerControl;
	}
	
	public void SetAlphaSpeed(float speedIn, float speedOut){
		alphaSpeed[0] = speedIn;
		alphaSpeed[1] = speedOut;
	}
	
	public void SetItemHandler(SCR_itemHandler _itemHandler){
		itemHandler = _itemHandler;
	}
	
	public void AddIcon(int iconType){
		// A mover only hands its position to the new child icon, because Update keeps it
		// following; other icons push scale and alpha to it at once.
		GameObject obj = (GameObject) Instantiate(SCR_input.optionIconObj[iconType], Vector3.zero, Quaternion.identity);
		icon = obj.GetComponent<SCR_optionIcon>();
		
		if(!mover){
			SetScale();
			DisplayAlpha();
		}else{
			icon.UpdatePos(this);
		}
		
	}
	
	public void StartLoadSpin(){
		StartCoroutine("LoadSpin");
	}
	IEnumerator LoadSpin(){
		while(true){
			
			// Turns 340 degrees per second around the vertical axis, with no end condition.
			transform.Rotate(Vector3.up * 340 * Time.deltaTime);
			yield return null;
			
		}
	}
	
	public void SetScale(){
		
		UpdatePos();
		DisplayScale();
		
	}
	
	public void UpdatePos(){
		
		// The screen plane is x/z, and y holds zDefault as a depth. Only the anchor's x is
		// stretched by screenMult.
		transform.position = new Vector3(anchor.x * SCR_gui.screenMult + pos.x, zDefault, anchor.y + pos.y);
		
		if(icon){
			icon.UpdatePos(this);
		}
		
		// Options with a label need at least two textOffset entries (x and z).
		if(isOption && text){
			text.UpdatePos(new Vector3(transform.position.x + textOffset[0],
			                           transform.position.y,
			                           transform.position.z + textOffset[1]));
		}
		
	}
	
	public void SetScaleMult(float _scaleMult){
		
		scaleMult = _scaleMult;
		DisplayScale();
		
	}
	
	public void SetScaleSpeed(float speedIn, float speedOut){
		
		scaleSpeed[0] = speedIn;
		scaleSpeed[1] = speedOut;
		
	}
	
	void DisplayScale(){
		
		// Example: scale[0] 0.5, scaleMult 2 and scaleBase (3, 1) give localScale (3, 1, 1).
		float myScale = scale[0] * scaleMult;
		
		transform.localScale = new Vector3(myScale * scaleBase[0], 1, myScale * scaleBase[1]);
		
		if(icon){
			icon.DisplayScale(myScale);
		}
		
	}
	
	void Update () {
		
		if(flashTotal > 0){
			UpdateFlash();
		}
		
		if(mover){
			
			if(transform.position != posTarget){
				// The icon moves up to 14 units per counterMult step; arriving exactly on
				// posTarget sets swipeMoveReady.
				transform.position = Vector3.MoveTowards(transform.position, posTarget, 14f * SCR_main.counterMult);
				
				if(transform.position == posTarget){
					SCR_input.swipeMoveReady = true;
					if(swipeSlot < 0 || swipeSlot > 2){
						Remove();
					}
				}
				
			}
		
			if(icon){
				icon.UpdatePos(this);
			}
			
		}
		
		if(optionHold && fingerID >= 0){
			bool matchedID = false;
			
			// The hold lasts only while the recorded finger is still in touchList.
			for(int i = 0; i < SCR_input.touchList.Count; i ++){
				if(SCR_input.touchList[i] == fingerID){
					matchedID = true;
				}
			}
			// With tilt control, the direction buttons (5 and 6) do not act on hold.
			if(matchedID && SCR_input.controlType == SCR_input.CONTROL_TILT){
				if(actionIcon == 5 || actionIcon == 6){
					matchedID = false;
				}
			}
			
			// These calls repeat every frame while the finger stays down: 2 reverses, 5 and 6
			// steer in direction 0 or 1.
			if(matchedID){
				if(actionIcon == 2){
					playerControl.ReversePressed();
				}
				if(actionIcon == 5){
					playerControl.TouchDirHeld(0);
				}
				if(actionIcon == 6){
					playerControl.TouchDirHeld(1);
				}
			}else{
				fingerID = -1;
				OptionHighlight(false);
				
			}
			
		}
		
		if(scale[0] != scale[1]){
			UpdateScale();
		}
		
		if(alpha[0] != alpha[1]){
			UpdateAlpha();
		}
		
		if(lifeSpan > 0 && !fading){
			// MoveTowards lands exactly on 0, so the equality check fires once, unless a fade is
			// already running.
			lifeSpan = Mathf.MoveTowards(lifeSpan, 0, Time.deltaTime);
			if(lifeSpan == 0){
				Kill();
			}
		}
		
	}
	
	void UpdateAlpha(){
		
		int alphaID = 0;
		
		if(fading){
			alphaID = 1;
		}
		
		// Linear step: a speed of 1 with counterMult 0.1 takes 10 frames from 0 to 1.
		alpha[0] = Mathf.MoveTowards(alpha[0], alpha[1], alphaSpeed[alphaID] * SCR_main.counterMult);
		
		DisplayAlpha();
		
		if(fading && alpha[0] == 0 && alpha[1] == 0){
			Remove();
		}
		
		// An option only accepts input once it is fully visible; a standard option (actionIcon 0)
		// also marks its player's input as ready (2).
		if(isOption && alpha[0] == 1 && alpha[1] == 1){
			
			if(actionIcon == 0){
				SCR_input.optionReady[inputID] = 2;
			}
			
			isActive = true;
			
		}
		
	}
	
	void UpdateScale(){
		
		int scaleID = 0;
		
		if(fading){
			scaleID = 1;
		}
		
		// Lerp by a fixed fraction eases out: from 0.5 toward 1 with fraction 0.4 gives 0.7, then
		// 0.82.
		scale[0] = Mathf.Lerp(scale[0], scale[1], scaleSpeed[scaleID] * SCR_main.counterMult);
		
		DisplayScale();
		
	}
	
	public void SetColour(int com){
		colour = colourArray[com];
		DisplayAlpha();
	}
	
	public void SetTexture(int com){
		// An empty texture slot hides the renderer instead of showing a blank texture.
		if(texArray[com]){
			renderer.enabled = true;
			renderer.material.mainTexture = texArray[com];
		}else{
			renderer.enabled = false;
		}
	}
	
	public void Appear(bool com){
		
		// Only the target changes, so the fade happens in Update; hiding also disables input at
		// once.
		if(com){
			alpha[1] = 1;
		}else{
			isActive = false;
			alpha[1] = 0;
		}
		
	}
	
	public void Vanish(){
		
		// Setting current and target both to 0 skips the fade, and UpdateAlpha does not run.
		alpha = new float[2];
		DisplayAlpha();
		
		if(text){
			text.Appear(false);
		}
		
	}
	
	public void Revive(){
		
		isActive = false;
		// The icon returns to its freshly started state and stays inactive until the fade-in
		// completes.
		alpha = new float[]{0, 1};
		scale = new float[]{scaleInitial, 1};
		
		DisplayAlpha();
		DisplayScale();
		
		if(text){
			text.Appear(true);
		}
		
	}
	
	void DisplayAlpha(){
		
		// Halved for the _TintColor shader property: alpha 1 with alphaMult 1 is written as 0.5.
		// The child icon gets the same colour and alpha.
		float alphaTrans = alpha[0] * alphaMult * 0.5f;
		
		Color myColour = new Color(colour.r, colour.g, colour.b, alphaTrans);
		
		renderer.material.SetColor("_TintColor", myColour);
		
		if(icon){
			icon.DisplayAlpha(colour, alphaTrans);
		}
	}
	
	public bool NewTouch(){
		
		bool newTouch = false;
		
		if(isActive){
		
			// While a message is showing, only the message itself takes touches.
			if(!SCR_main.messageOn || isMessage){
				
				// During a pause, only standard options (0) and type 3 respond.
				if(actionIcon == 0 || Time.timeScale > 0 || actionIcon == 3){
				
					newTouch = OptionSelect();
				
					if(newTouch){
						
						if(actionIcon == 1){
							itemHandler.UseItem(false);
						}
						
						// A standard grid option records its grid cell as player 0's current
						// selection.
						if(actionIcon == 0){
							if(swipe == 0 && !mover){
								for(int d = 0; d < SCR_input.optionGrid[0].Length; d ++){
									for(int e = 0; e < SCR_input.optionGrid[0][d].Length; e ++){
										if(SCR_input.optionGrid[0][d][e] == this){
											SCR_input.optionCurrent[0][0] = d;
											SCR_input.optionCurrent[0][1] = e;
										}
									}
								}
							}
						}
						
					}
					
				}
				
			}
			
		}
		
		return newTouch;
		
	}
	
	public void OptionHold(int _fingerID){
		
		// Update then repeats the hold actions for this finger until it lifts.
		if(isActive && Time.timeScale > 0){
			OptionHighlight(true);
			fingerID = _fingerID;
		}
		
	}
	
	public void OptionHighlight(bool com){
		
		if(com){
			if(text){
				text.SetColour("yellow");
			}
			SetFrame(1);
		}else{
			selectCurrent = 0;
			if(text && locked < 2){
				text.SetColour("white");
			}
			SetFrame(0);
		}
		
	}
	
	public void SetFrame(int frame){
		if(anim){
			anim.SetFrame(frame);
		}
		
		// The direction buttons (5 and 6) are visible only while pressed (frame 1).
		if(actionIcon == 5 || actionIcon == 6){
			if(frame == 0){
				renderer.enabled = false;
			}else{
				renderer.enabled = true;
			}
		}
		
	}
	
	public bool OptionSelect(){
		
		bool selected = false;
		
		if(isActive && locked == 0){
			
			// With mouse control, the highlight is cleared on every other grid option so only this
			// one stays lit.
			if(SCR_input.mouseControl && actionIcon == 0 && swipe == 0 && !mover){
				for(int d = 0; d < SCR_input.optionGrid[0].Length; d ++){
					for(int e = 0; e < SCR_input.optionGrid[0][d].Length; e ++){
						if(SCR_input.optionGrid[0][d][e]){
							if(SCR_input.optionGrid[0][d][e] != this){
								SCR_input.optionGrid[0][d][e].OptionHighlight(false);
							}
						}
					}
				}
			}
			
			if(swipe != 0){
				SCR_input.SwipeAction(swipe);
			}
			
			OptionHighlight(true);
			
			// The option stays inactive until UpdateFlash finishes and decides whether to
			// re-enable it.
			isActive = false;
			
			if(actionIcon == 0){
				SCR_input.optionReady[inputID] = 0;
				
				// Actions below 1000 also block every other local player's input; higher actions
				// (such as 1000 and 1200 for character and vehicle) only block this player.
				if(action < 1000){
					for(int i = 0; i < SCR_main.localPlayerTotal; i ++){
						if(i != inputID){
							SCR_input.optionReady[i] = 0;
						}
					}
				}
			}
			
			selectCurrent ++;
			
			// The final press plays soundType and earlier presses play sound 0; nothing plays if
			// soundType is negative or the icon has not fully faded in.
			if(soundType >= 0 && alpha[0] == 1){
				if(selectCurrent == selectTotal){
					SCR_soundControl.PlayMenuSound(soundType);
				}else{
					SCR_soundControl.PlayMenuSound(0);
				}
			}
			
			selected = true;
			
			SCR_input.iconPressed = true;
			
			Flash(flashLimit);
			
		}
		
		return selected;
		
	}
	
	void SetActive(bool com){
		isActive = com;
	}

	public bool Cancel(){
		bool cancelled = false;
		
		// Only an active option can cancel: it re-enables this player's input and undoes a
		// character (1000) or vehicle (1200) choice.
		if(isActive){
			SCR_input.optionReady[inputID] = 2;
			
			if(action == 1000){
				input.CharacterSelected(false, inputID);
			}
			
			if(action == 1200){
				input.VehicleSelected(false, inputID);
			}
			
			selectCurrent = 0;
			
			cancelled = true;
		}
		
		return cancelled;
	}
	
	public void Flash(int _flashTotal){
		
		// A flash that is already running is first reset to the resting colour, then restarted in
		// the flash colour.
		if(flashTotal > 0){
			flashOn = false;
			NewFlash();
		}
		
		flashTotal = _flashTotal;
		flashCounter = 0;
		
		flashOn = true;
		NewFlash();
		
	}
	
	void UpdateFlash(){
		
		// The colour toggles every 0.4 counterMult units, and each off step uses up one flash;
		// flashLimit 3 gives six toggles, 2.4 units in total.
		flashCounter += SCR_main.counterMult;
		
		if(flashCounter >= 0.4f){
			
			flashCounter = 0f;
			
			flashOn = !flashOn;
			NewFlash();
			
			if(!flashOn){
				
				flashTotal --;
				
				// The completion order matters: message close, swipe or arrow re-arm, the option's
				// action, cancel setup, then the handling for the final press.
				if(flashTotal == 0){
					
					SCR_input.iconPressed = false;
					
					if(isMessage){
						
						Time.timeScale = 1;
						Kill();
						
						SCR_main.messageOn = false;
						SCR_input.optionReady[inputID] = 2;
						
					}
					
					if(swipe != 0 || isArrow){
						SCR_input.optionReady[inputID] = 2;
						ResetOption();
						
					}else{
						SCR_input.swipeListOn = false;
					}
					
					input.OptionAction(action);
					
					if(cancelable){
						
						canCancel = true;
						
						// A cancelable option leaves its player's input in state 1, and the
						// character or vehicle is confirmed only on the final press.
						SCR_input.optionReady[inputID] = 1;
						
						if(selectCurrent == selectTotal){
							if(action == 1000){
								input.CharacterSelected(true, inputID);
							}
							
							if(action == 1200){
								input.VehicleSelected(true, inputID);
							}
						}
						
						
					}
					
					if(selectCurrent == selectTotal){
					
						// An option changer re-enables input, applies the change and then
						// refreshes its own label from the new setting.
						if(optionChanger > 0){
							
							SCR_input.optionReady[inputID] = 2;
							
							input.OptionChange(optionChanger, inputID);
							
							isActive = true;
							SetChangerText();
							
							if(SCR_input.mouseControl){
								OptionHighlight(false);
							}
							
						}
						
						if(actionIcon > 0){
							
							if(actionIcon == 1){
								// An item button hides itself once the handler has no uses left;
								// otherwise it re-arms.
								if(itemHandler.useRemaining == 0){
									Appear(false);
								}else{
									isActive = true;
								}
							}
							
							if(actionIcon == 3){
								isActive = true;
								OptionHighlight(false);
							}
							
							if(actionIcon == 8){
								itemHandler.UseNitro();
								
								isActive = true;
								OptionHighlight(false);
							}
							
						}
						
						selectCurrent = 0;
						
					}else{
						isActive = true;
					}
					
					// Highlighter options always re-arm and re-enable their player's input,
					// whatever happened above.
					if(highlighter){
						SCR_input.optionReady[inputID] = 2;
						isActive = true;
					}
					
				}
			}
			
		}
	}
	
	public void ResetOption(){
		isActive = true;
		SetFrame(0);
	}
	
	void NewFlash(){
		if(flashOn){
			SetColour(1);
		}else{
			SetColour(0);
		}
	}
	
	void SetChangerText(){
		
		// Changer codes 2 to 6 choose the label from a settings string table, indexed by the
		// current setting; difficulty is taken modulo 3. Any other code leaves the label
		// unchanged.
		if(optionChanger == 2){
			text.AlterText(SCR_input.fxSettingStr[SCR_soundControl.fxOn]);
		}
		
		if(optionChanger == 3){
			text.AlterText(SCR_input.musicSettingStr[SCR_soundControl.musOn]);
		}
		
		if(optionChanger == 4){
			text.AlterText(SCR_input.tiltSensitivityStr[SCR_input.tiltSensitivity]);
		}
		
		if(optionChanger == 5){
			text.AlterText(SCR_input.controlTypeStr[SCR_input.controlType]);
		}
		
		if(optionChanger == 6){
			text.AlterText(SCR_input.difficultyStr[SCR_main.difficulty % 3]);
		}
		
	}
	
	public void Kill(){
		
		// Runs only once: the targets switch to alpha 0 and scaleDeath at the fading speeds. The
		// label and any slider are killed too; Remove follows from UpdateAlpha.
		if(!fading){
			fading = true;
			alpha[1] = 0;
			scale[1] = scaleDeath;
			isActive = false;
			
			if(text){
				text.Kill();
			}
			
			if(GetComponent<SCR_iconSlider>()){
				GetComponent<SCR_iconSlider>().Kill();
			}
			
		}
		
	}
	
	public void Remove(){
		
		// The label and the child icon are separate objects, so they are destroyed here along with
		// this one.
		if(text){
			Destroy(text.gameObject);
		}
		
		if(icon){
			Destroy(icon.gameObject);
		}
		
		SCR_main.DestroyObj(gameObject);
		
	}
	
}
