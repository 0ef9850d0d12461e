 /*
  * Runs the post-race award scene: it places podium characters and the other vehicles, pans the
  * camera, reveals the best local place and pays bonus coins before offering a single option. The
  * static arrays partType, partLevel, characterType, colour and id must be filled, indexed by
  * finishing position, before Awake runs. Update drives a numbered state machine: 10 pans along
  * the vehicle line, 11 and 12 frame the podium and show the award, 13 to 15 count coins, 20
  * builds the option and 0 stops. SetState and StateNext both reset stateCounter, which each state
  * uses as its timer.
  */
 using UnityEngine;

public class SCR_awardCeremony : MonoBehaviour 
{

	//-------------------------------------------------------------------------------------------------
	//Variables

	public GameObject awardStandObj;
	public GameObject balloonObj;
	public Texture[] balloonTex;
	Transform cam;
	Vector3 camPosTarget;
	Quaternion camRotTarget;
	int camMoveMode;
	float[] camMoveSpeed = new float[2];
	Vector3 camSpeed = Vector3.zero;
	float[] camFov = new float[] {60,60};	
	/// <summary>
	/// The default start is state 10; VS mode switches to 11 with the counter at 100, so the pan is
	/// skipped and state 11 fires on the first frame.
	/// </summary>
	int state = 10;
	float stateCounter = 3;
	public static int[][] partType;
	public static int[][] partLevel;
	public static int[] characterType;
	public static int[] colour;
	public static int[] id;
	/// <summary>
	/// Payout per place, indexed by highestPlace 0 to 2; it is replaced below by mode and
	/// difficulty and then scaled by the coin multiplier.
	/// </summary>
	int[] victoryCoinArray = new int[] {75, 50, 25};
	SCR_character[] character;
	SCR_vehicle[] vehicle;
	/// <summary>
	/// A value of 3 means no local player finished in the top three; DisplayAward lowers it.
	/// </summary>
	int highestPlace = 3;
	int victoryCoins;
	SCR_text victoryCoinText;
	SCR_sound SND_chaChing;
	SCR_sound SND_coinCount;
	//-------------------------------------------------------------------------------------------------

		
	//-------------------------------------------------------------------------------------------------
	//Setup
	
	/*create necessary objects*/
	void Awake()
	{
		//course
		GetComponent<SCR_courseSetup>().StartUp(0, false);	
		
		//sound
		SND_chaChing = transform.Find("SND_chaChing").GetComponent<SCR_sound>();
		SND_coinCount = transform.Find("SND_coinCount").GetComponent<SCR_sound>();
		
		//display
		SCR_gui.CreateGuiCam(0);
		cam = GameObject.Find("cam").transform;
		
		SceneSetup();
		
		//music
		SCR_soundControl.PlayMusic("awardCeremony");

		//fade
		SCR_gui.CreateFade(0);

		//coin differ depending on difficulty
		if(SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX)
		{
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_EASY) 	victoryCoinArray = new int[] {100,  80,   60};
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_NORMAL) 	victoryCoinArray = new int[] {140,  120,  100};
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_HARD) 	victoryCoinArray = new int[] {180,  160,  140};
		}

		//if just win
		if(SCR_main.raceMode == SCR_main.RACEMODE_VS)
		{
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_EASY) 	victoryCoinArray = new int[] {30,  20,   10};
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_NORMAL) 	victoryCoinArray = new int[] {40,  30,  20};
			if(SCR_main.difficulty == SCR_main.DIFFICULTY_HARD) 	victoryCoinArray = new int[] {50,  40,  30};
		
			state = 11;
			stateCounter = 100;
		}

		// Example: grand prix on normal with a multiplier of 2 gives 280, 240 and 200.
		for(int i=0;i<victoryCoinArray.Length;++i) victoryCoinArray[i] *= MKSingleton<MKPlayer>.Instance.CoinsMultiplier;
		
		
	}
	
	/*scene setup*/
	void SceneSetup()
	{
		int i = 0;
		
		GameObject obj = Instantiate(awardStandObj, Vector3.zero, Quaternion.Euler(new Vector3(270,180,0))) as GameObject;
		float objSize = 1f;
		obj.transform.localScale = new Vector3(objSize,objSize,objSize);
		
		//character position
		Vector3[] pos = new Vector3[]{new Vector3(0,210,0), 	new Vector3(-85,170,0),	new Vector3(85,130,0)};
		Quaternion[] rot = new Quaternion[]{Quaternion.Euler(new Vector3(0,180,0)),
											Quaternion.Euler(new Vector3(0,190,0)),
											Quaternion.Euler(new Vector3(0,170,0))};
		float scale = 0.01f*objSize;

		character = new SCR_character[SCR_main.vehicleTotal];
		vehicle = new SCR_vehicle[SCR_main.vehicleTotal];
		Vector3[] vPos = new Vector3[SCR_main.vehicleTotal-3];
		float width = 2.0f;
		// Finishers from fourth place on stand in a line centred on x = 0; with 7 vehicles there
		// are 4 slots at x = -3, -1, 1 and 3.
		for(i=0;i<vPos.Length;++i) vPos[i] = new Vector3(width*vPos.Length*-0.5f + i*width + width*0.5f, 0, -2);


		for(i=0;i<SCR_main.vehicleTotal;++i)
		{
			if(i<3)
			{
				GameObject characterInstance = Instantiate(SCR_main.characterObj[characterType[i]], pos[i]*scale, rot[i]) as GameObject;
				character[i] = characterInstance.GetComponent<SCR_character>();
				if(i==0) character[i].StartUp(2, null);
				else character[i].StartUp(4, null);
			}
			else
			{
				// Index i-3 maps the fourth finisher to the first slot in the line.
				vehicle[i] = SCR_main.CreateVehicle(characterType[i], partType[i][0], partType[i][1], partType[i][2], partLevel[i], colour[i], vPos[i-3], Quaternion.Euler(0,180,0));
				vehicle[i].isMenu = true;
				vehicle[i].character.StartUp(3, vehicle[i]);
			}
		}
		
		//cam
		cam.transform.position = new Vector3(vPos[0].x, 1.20f, -4.28f);
		cam.transform.rotation = Quaternion.Euler(new Vector3(24.11f, 0, 0));
		camSpeed = new Vector3(1,0,0);
	}
	//-------------------------------------------------------------------------------------------------
	
	
	//-------------------------------------------------------------------------------------------------
	//Updates
	
	/*update cam*/
	void Update()
	{
		if(state > 0) UpdateState();
		UpdateCam();
	}
	
	
	/*update cam*/
	void UpdateCam()
	{
		// Mode 0 moves at a fixed velocity. Mode 1 eases position, rotation and field of view
		// toward their targets, and the easing rate itself ramps from camMoveSpeed[0] toward
		// camMoveSpeed[1].
		if(camMoveMode == 0)
		{
			cam.transform.position += camSpeed*Time.deltaTime;
		}
		else
		{
			cam.transform.position = Vector3.Lerp(cam.transform.position, camPosTarget, Time.deltaTime*camMoveSpeed[0]);
			cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, camRotTarget, Time.deltaTime*camMoveSpeed[0]);
			camFov[0] = Mathf.Lerp(camFov[0], camFov[1], Time.deltaTime*camMoveSpeed[0]);
			cam.camera.fieldOfView = camFov[0];
			// The rate climbs at half its target per second; with a target of 15 it rises by 7.5
			// per second and reaches full speed from 0 in 2 s.
			camMoveSpeed[0] = Mathf.MoveTowards(camMoveSpeed[0], camMoveSpeed[1], Time.deltaTime*camMoveSpeed[1]*0.5f);
		}
	}
	
	
	/*update state*/
	void UpdateState()
	{
		stateCounter += Time.deltaTime;
		
		if(state == 10)
		{
			// Once the camera is within 0.5 of the last vehicle it slows by 1.35 per second,
			// stopping from 1 after about 0.74 s, and then eases toward the podium.
			if(cam.transform.position.x > vehicle[vehicle.Length-1].transform.position.x - 0.5f)
			{
				camSpeed = Vector3.MoveTowards(camSpeed, Vector3.zero, Time.deltaTime*1.35f);
				if(camSpeed.x == 0)
				{
					camMoveMode = 1;
					camFov[1] = 65;
					camPosTarget = new Vector3(0,1.85f,-2.60f);
					camRotTarget = Quaternion.Euler(new Vector3(346.60f, 0, 0));
					camMoveSpeed[1] = 5;
					StateNext();
				}
			}
		}
		
		if(state == 11)
		{
			// In VS mode stateCounter starts at 100, so this branch runs at once.
			if(stateCounter >= 2.75f)
			{
				camMoveMode = 1;
				camFov[1] = 35;
				camRotTarget = Quaternion.Euler(new Vector3(347.74f, 314.30f, 0));
				camPosTarget = new Vector3(3.20f, 1.38f, -4.49f);
				camMoveSpeed[0] = 0;
				camMoveSpeed[1] = 15;
				CreateBalloons();
				StateNext();
			}
		}
		
		if(state == 12)
		{	
			if(stateCounter >= 0.4f)
			{
				DisplayAward();
				StateNext();
			}
		}
		
		if(state == 13)
		{
			if(stateCounter >= 0.5f)
			{
				// highestPlace is set by DisplayAward in state 12; 3 means no coins are paid and
				// the scene goes straight to state 20.
				if(highestPlace < 3)
				{
					
					//create coin count
					float yPos = 0.375f;
					SCR_text bonusLabel = SCR_gui.CreateText("AWARD_LABEL_BONUSCOINS", new Vector2(-0.60f,yPos), 
										new Vector2(0.50f, 0.50f), "blue", "left", 10, 100);
					bonusLabel.SetScaleMult(0.80f);
					victoryCoinText = SCR_gui.CreateText(string.Empty, new Vector2(-0.10f,yPos), 
										new Vector2(0.50f, 0.50f), "yellow", "left", 10, 100);
					SCR_gui.CreateCoin(new Vector2(-0.085f, yPos-0.1f), new Vector2(0.50f, 0.50f), false);
					SCR_gui.UpdateCoins();
	
					// Example: second place in VS on hard with a multiplier of 1 pays 40.
					victoryCoins = victoryCoinArray[highestPlace];
					
					DisplayVictoryCoin();
					StateNext();
				}
				else
				{
					SetState(20);	
				}
			}
		}
		
		if(state == 14)
		{
			if(stateCounter >= 1.25f)
			{
				SND_coinCount.Play(0);
				StateNext();
			}
		}
		
		if(state == 15)
		{
			// Pays one coin per frame with no timer, so 40 coins take 40 frames whatever the frame
			// rate.
			victoryCoins--;
			MKSingleton<MKPlayer>.Instance.AddCoins(1);
			SCR_gui.UpdateCoins();
			
			
			if(victoryCoins == 0)
			{
				// After the last coin, the count sound fades to volume 0 at speed 8, the chime
				// plays and game data is saved, once.
				SND_coinCount.vol[1] = 0;
				SND_coinCount.SetVolSpeed(8.00f);
				SND_chaChing.Play(0);
				MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
				SetState(20);
			}
		}
		
		
		//
		if(state == 20)
		{
			// stateCounter is 0 on entry, so this runs on the first frame; it builds a one-option
			// grid, and state 0 then stops UpdateState from running.
			if(stateCounter >= 0)
			{
				SCR_input.OptionGridSetup(0, 1, 1);
				SCR_icon icon = SCR_input.CreateOption(null, 3, 2, new Vector2(0.375f, -0.335f), new Vector2(0.5f, 0.5f), 25, 0, 0, 0);
				icon.AddIcon(14);
				SCR_input.OptionGridInitiate(0, true);
				SetState(0);
			}
		}
	}
	//-------------------------------------------------------------------------------------------------
	
	
	
	//-------------------------------------------------------------------------------------------------
	//Display
	
	/*display award*/
	void DisplayAward()
	{
	int i;
	
	//get place
	for(i=2;i>=0;--i)
	{
		// Ids below localPlayerTotal are local players; the loop runs from third place to first,
		// so it leaves the best one.
		if(id[i] < SCR_main.localPlayerTotal) highestPlace = i;
	}
	
	//cup reward
	int sfx = 2;
	// The defaults cover a finish outside the top three: red text, sound 2 and the fail label.
	string txtCol = "red";
	float yPos = -0.335f;
	if(highestPlace < 3)
	{
		GameObject cup = Instantiate(SCR_gui.cupObj, new Vector3(-6.16f, 0, -0.50f), Quaternion.identity) as GameObject;
		cup.GetComponent<SCR_cup>().StartUp(highestPlace);
		txtCol = "orange";
		
		//sound
		if(highestPlace == 0) sfx = 0;
		else sfx = 1;
	}
	GetComponent<SCR_sound>().Play(sfx);
	
	//create victory
	string[] placeLabelKeys = new string[]{"AWARD_LABEL_1ST", "AWARD_LABEL_2ND", "AWARD_LABEL_3RD", "AWARD_LABEL_FAIL"};
	// The label index equals highestPlace, so 3 picks AWARD_LABEL_FAIL.
	SCR_text label = SCR_gui.CreateText(placeLabelKeys[highestPlace], new Vector2(-0.50f,yPos), 
					new Vector2(0.50f, 0.50f), txtCol, "left", 11, 100);
	label.ScaleSetup(4, 1, 5);
	
	SCR_gui.CreateIcon(10, new Vector2(0,yPos), new Vector2(0.5f,0.5f));
	}

	/*set state*/
	void SetState(int com)
	{
		// Resetting the counter makes each state's timer measure time since that state began.
		state = com;
		stateCounter = 0;
	}

	/*next state*/
	void StateNext()
	{
		state++;
		stateCounter = 0;
	}
	
	
	/*display victory coin count*/
	void DisplayVictoryCoin()
	{
		victoryCoinText.AlterText(victoryCoins.ToString());
	}
	
	
	/*create balloons*/
	void CreateBalloons()
	{
		// All three balloons spawn at the same point and differ only by their texture,
		// balloonTex[0] to [2].
		Vector3 pos = new Vector3(0,-1.50f,3.85f);
		for(int i=0;i<3;++i)
		{
			GameObject obj = Instantiate(balloonObj, pos, Quaternion.identity) as GameObject;
			obj.renderer.material.mainTexture = balloonTex[i];
		}
	}
	//-------------------------------------------------------------------------------------------------

}
