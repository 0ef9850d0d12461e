/*
 * Runs one racer character: it plays animation states, drives an arm layer for holding items, and
 * on one character swaps facial expressions by texture offset. It also runs a timed throw that
 * spawns item objects. StartUp must run first, since it sets the animator, voice sound, hand bone
 * and flash that the other methods use. ThrowItem sets throwState to 1. After 0.07 s UpdateThrow
 * flags the item as ready, and LateUpdate spawns it and moves to state 3. From 0.275 s UpdateThrow
 * releases the vehicle lock and raises the arm again if uses remain. ResetThrow returns the state
 * to 0.
 */
using UnityEngine;

public class SCR_character : MonoBehaviour
{
	 
	public int					id;

	/// <summary>
	/// Clip indices passed to SND_voice.Play.
	/// </summary>
	public static int 			VOICE_BOOST					= 0;
	public static int 			VOICE_HURT 					= 1;
	public static int 			VOICE_USEITEM 				= 2;
	public static int 			VOICE_SELECTED 				= 3;
	public static int 			VOICE_BOOSTMINI				= 4; 
	public static int			VOICE_BUMP					= 5;
	public static int			VOICE_FINISH				= 6;
	
	private SCR_vehicle			vehicle;
	
	[HideInInspector]
	public Animator				anim;
	private SCR_itemHeld		itemHeld;
	private Transform			hand;
	private SCR_flash			flash;

	private int					throwState;
	private float				throwCounter; 
	private int					fireDirStatic;
	[HideInInspector]
	public int 					fireDir 			= 1;
	 
	/// <summary>
	/// Index 0 is the current weight of animator layer 1 and index 1 the target. Update moves the
	/// current weight by 9.5 per second, so a full 0 to 1 change takes about 0.105 s.
	/// </summary>
	private float[]				armLayerWeight		= new float[2];
	private bool				useItemReady;

	private float				soundCD;
	
	private SCR_sound			SND_launchItem;
	[HideInInspector]
	public SCR_sound			SND_voice;
	
	private Renderer			expressionMesh;
	private Vector2[]			expressionOffset;
	private int[]				expressionArray;

	
	/// <summary>
	/// Crossfade durations, indexed in step with animStateStr. The zero entries belong to states
	/// that StartUp starts with PlayAnimInstant.
	/// </summary>
	private static float[]		blendSpeed			= new float[]{0.3f, 0.3f, 0.1f, 0.1f, 0.2f, 0.25f, 0, 0, 0, 0.2f};
	/// <summary>
	/// Starts at -1 so the first request for any state is never skipped as a repeat.
	/// </summary>
	private int					animCurrent			= -1;
	private static string[]		animStateStr		= new string[]{"Drive", "Boost", "ThrowFront", "ThrowBack", "Ride", "Panic", "Victory", "Failure", "Select 1", "Select 2" }; 
	
	[HideInInspector]
	public string chaName;
	[HideInInspector]
	public string chaQuote;
	
	/// <summary>
	/// Crossfades only when the state changes, so calling it every frame with the same index does
	/// nothing. Index 5 (Panic) also plays the hurt voice.
	/// </summary>
	public void PlayAnim ( int com )
	{
		if ( animCurrent != com )
		{
			anim.CrossFade( animStateStr[com], blendSpeed[com] );
			animCurrent = com;
			
			if ( animCurrent == 5 ) // panic
			{
				SND_voice.Play( VOICE_HURT );
			}
			
			if ( expressionArray != null )
			{
				SetExpression( expressionArray[animCurrent] );
			}
		}
	}
	
	/// <summary>
	/// Jumps straight to the state without blending and plays no voice, for poses set up at
	/// StartUp.
	/// </summary>
	public void PlayAnimInstant ( int com )
	{
		if ( animCurrent != com )
		{
			anim.Play( animStateStr[com] );
			animCurrent = com;
			
			if ( expressionArray != null )
			{
				SetExpression( expressionArray[animCurrent] );
			}
		}
	}
	
	/// <summary>
	/// com picks a starting pose. 1 and 4 both play Select 1 (index 8), 2 plays Victory and 3 plays
	/// Failure; other values leave the animator alone. A null _vehicle keeps any vehicle set
	/// earlier.
	/// </summary>
	public void StartUp ( int com, SCR_vehicle _vehicle )
	{
		if ( _vehicle != null )
		{
			vehicle = _vehicle;
		}
		
		SND_voice = transform.Find( "SND_voice" ).GetComponent<SCR_sound>();
		
		Renderer charRenderer = transform.Find("MESH_body").GetComponent<Renderer>();
		anim = this.GetComponent<Animator>();
		
		// set main character-specific data
		if ( id == SCR_partData.CHA_RAPTORJESUS)
		{
			chaName = "GENERAL_CHARACTER_NAME_RAPTORJESUS";
			chaQuote = "GENERAL_CHARACTER_QUOTE_RAPTORJESUS";
			hand = transform.Find( "BONE_pelvis/BONE_spine/BONE_clav_R/BONE_armUpper_R/BONE_armLower_R/BONE_hand_R/BONE_fingers_R" );
		}
		
		if ( id == SCR_partData.CHA_TROLL )
		{
			chaName = "GENERAL_CHARACTER_NAME_TROLL";
			chaQuote = "GENERAL_CHARACTER_QUOTE_TROLL";
			hand = transform.Find( "BONE_pelvis/BONE_spine/BONE_armUpper_R/BONE_armLower_R/BONE_hand_R" );
		}
		
		if ( id == SCR_partData.CHA_COURAGEWOLF )
		{
			chaName = "GENERAL_CHARACTER_NAME_COURAGEWOLF";
			chaQuote = "GENERAL_CHARACTER_QUOTE_COURAGEWOLF";
			hand = transform.Find( "BONE_pelvis/BONE_spine/BONE_clav_R/BONE_legFront_Upper_R/BONE_legFront_Lower_R/BONE_footFront_R/BONE_pawFront_R" );
		}
		
		if ( id == SCR_partData.CHA_BUSINESSCAT )
		{
			chaName = "GENERAL_CHARACTER_NAME_BUSINESSCAT";
			chaQuote = "GENERAL_CHARACTER_QUOTE_BUSINESSCAT";
			
			expressionMesh = transform.Find("MESH_body").GetComponent<Renderer>();
			hand = transform.Find( "HOLD_body/BONE_pelvis/BONE_spine_0/BONE_spine_1/BONE_leg_front_R0/BONE_leg_front_R1/BONE_foot_front_R" );
			// Four expression frames in a horizontal strip, each a quarter of the texture wide;
			// expressionArray holds indices into this list.
			expressionOffset = new Vector2[]{ new Vector2( 0.0f, 0.0f ), new Vector2( 0.25f, 0.0f ), new Vector2( 0.5f, 0.0f ), new Vector2( 0.75f, 0.0f ) };	
			
			// drive, boost, throw
			// normal, blink, smile, shock
			expressionArray = new int[]
			{
				0, //drive
				3, //boost
				1, //throw front
				1, //throw back
				0, //ride
				2, //panic
				0, //victory
				2, //defeat
				0, //select 1
			    1 //select 2
			};
		}
		
		if ( id == SCR_partData.CHA_CTHULHU )
		{
			chaName = "GENERAL_CHARACTER_NAME_CTHULHU";
			chaQuote = "GENERAL_CHARACTER_QUOTE_CTHULHU";
			hand = transform.Find( "HOLDER/BONE_pelvis/BONE_spine/BONE_arm_R0/BONE_arm_R1/BONE_hand_R" );
		}
		
		// Puts the body renderer on layer 12.
		charRenderer.gameObject.layer = 12;
		
		// instatiate special sound effects for this character
		GameObject soundObj;
		soundObj = Instantiate( SCR_soundControl.SND_launchItem, transform.position, transform.rotation ) as GameObject;
		soundObj.transform.parent = transform;
		SND_launchItem = soundObj.GetComponent<SCR_sound>();
		
		gameObject.AddComponent<SCR_flash>();
		// The component is added and then fetched, so flash refers to the one just attached; it
		// gets this character's texture from SCR_main.characterTex[id].
		flash = GetComponent<SCR_flash>();
		flash.StartUp( charRenderer, SCR_main.characterTex[id] );
		
		if ( com == 1 ) // sitting
		{
			PlayAnimInstant( 8 );
		}

		if ( com == 2 ) // winner
		{
			PlayAnimInstant( 6 );
			if ( id == SCR_partData.CHA_COURAGEWOLF )
			{
				transform.rotation = Quaternion.Euler( new Vector3( 0, 137f, 0 ) );
			}
		}
		
		if ( com == 3 ) // loser
		{
			PlayAnimInstant( 7 );
		}
		
		if ( com == 4 )
		{
			PlayAnimInstant( 8 );
			
			if ( id == SCR_partData.CHA_CTHULHU )
			{
				transform.rotation = Quaternion.Euler( new Vector3( 0, 208f, 0 ) );
			}
		}
	}
	
	void Update ()
	{
		if ( soundCD > 0 )
		{
			// Counts the voice cooldown down in seconds. MoveTowards lands exactly on 0, so the
			// equality test in LateUpdate can become true.
			soundCD = Mathf.MoveTowards( soundCD, 0, Time.deltaTime );
		}
		
		if ( armLayerWeight[0] != armLayerWeight[1] )
		{
			armLayerWeight[0] = Mathf.MoveTowards( armLayerWeight[0], armLayerWeight[1], Time.deltaTime * 9.5f );
			anim.SetLayerWeight( 1, armLayerWeight[0] );
		}
		
		if ( throwState > 0 )
		{
			UpdateThrow();
		}
	}
	
	void LateUpdate () 
	{
		if ( useItemReady )
		{
			// UseItem returns a position that the projectile item receives as its start point.
			Vector3 itemPos = itemHeld.UseItem();
			Vector3 vehiclePos = vehicle.transform.position;

			if ( itemHeld.id != SCR_itemHandler.ITEM_NOOBTUBE ) // the noob tube fires itself; nothing to spawn
			{	
				GameObject itemObject;
				// The object spawns at the vehicle's position, facing the way the character faces.
				itemObject = Instantiate( SCR_main.itemObj[itemHeld.id], vehiclePos, transform.rotation ) as GameObject;
				
				// Progress is recomputed from the character's position first, so the frog starts
				// with the current lapProgress.
				vehicle.pathfinder.CalculateProgress( transform.position );
				
				if ( itemHeld.id == SCR_itemHandler.ITEM_FROG )
				{
					itemObject.GetComponent<SCR_sadFrog>().StartUp( vehicle.id, vehicle.rotX, vehicle.pathfinder.lapProgress );
				}
				
				if ( itemHeld.id == SCR_itemHandler.ITEM_LOL )
				{
					itemObject.GetComponent<SCR_projectile>().StartUp( vehicle.id, vehicle.velMag, itemHeld.scaleDefault, itemPos, vehicle.transform.rotation, fireDirStatic );
				}
				
				if ( itemHeld.id == SCR_itemHandler.ITEM_POPTART )
				{
					vehicle.PopTartStart( itemObject.GetComponent<SCR_popTart>() );
				}
			}
			
			// The use-item voice plays at most once per second; later throws within that second
			// stay silent.
			if ( soundCD == 0 )
			{
				SND_voice.Play( VOICE_USEITEM );
				soundCD = 1.0f;
			}
			
			useItemReady = false;
			// Moves the throw into its recovery phase, which UpdateThrow times out.
			throwState = 3;
			
			// tracking
			if (vehicle.IsPlayerVehicle)
			{
				string powerUpString = SCR_itemHandler.ItemNameWithId(itemHeld.id);
				MKEvent.TrackEvent(MKEvent.Race.PowerUpUsed(powerUpString));
			
				int currentLap = vehicle.pathfinder.lap;
				string currentTrack = SCR_main.TrackName;
				MKEvent.TrackEvent(MKEvent.Race.Track(currentTrack).Lap(currentLap).PowerUpUsed(powerUpString));
			}
		}
	}
	
	// ----------------------------------------- THROWING ------------------------------------
	
	private void UpdateThrow ()
	{
		throwCounter += Time.deltaTime;
		
		// throwCounter is not reset between phases, so both thresholds are measured from
		// ThrowItem. The item is flagged at 0.07 s and recovery begins at 0.275 s.
		if ( throwState == 1 && throwCounter >= 0.07f )
		{
			throwState = 2;
			useItemReady = true;
		}
		if ( throwState == 3 && throwCounter >= 0.275f )
		{
			// Calls vehicle.SetState(0, false).
			vehicle.SetState( 0, false ); // release lock	
			
			// The arm is raised again only while uses remain; the noob tube never gets re-held.
			if ( itemHeld.useRemaining > 0 && itemHeld.id != SCR_itemHandler.ITEM_NOOBTUBE ) // the noob tube can't be used more than once
			{
				HoldItem( true );
			}
		}
	}
	
	public void HoldItem ( bool com  )
	{
		if ( com == true )
		{
			armLayerWeight[1] = 1.0f;
		}
		else
		{
			armLayerWeight[1] = 0.0f;
		}
	}
	
	public int ThrowItem ()
	{
		int stateResult;
		// The vehicle decides whether a throw may start; only a result of 1 starts one, and the
		// result is returned to the caller either way.
		stateResult = vehicle.SetState( 2, false );
		
		if ( stateResult == 1 )
		{
			HoldItem( false );
			
			// autoDir 0 lets the current fireDir decide; any other value forces the direction. A
			// value of 1 plays the forward throw and anything else the backward one.
			if ( itemHeld != null && itemHeld.autoDir == 0 )
			{
				fireDirStatic = fireDir;
			}
			else
			{
				fireDirStatic = itemHeld.autoDir;
			}
			
			SND_launchItem.Play( 0 );
			
			if ( fireDirStatic == 1 )
			{
				PlayAnim( 2 ); // forward throw
			}
			else
			{
				PlayAnim( 3 ); // backward throw
			}
			
			throwState = 1;
			throwCounter = 0;
			
			// instantiate hand effect
			GameObject itemEffect;
			// The effect is parented to the hand bone so it follows the throwing limb.
			itemEffect = Instantiate( SCR_main.itemUseObj, hand.transform.position, Quaternion.identity ) as GameObject;
			itemEffect.transform.parent = hand.transform;
		}
		return stateResult;
	}
	
	private void SetExpression ( int com )
	{
		// Selects the expression frame by shifting the _MainTex offset on the body material.
		expressionMesh.material.SetTextureOffset("_MainTex", expressionOffset[com] );
	}
	
	// ----------------------------------------- ITEMS ------------------------------------
	
	public void ResetThrow()
	{
		throwCounter = 0;
		throwState = 0;
		useItemReady = false;
	}
	
	/// <summary>
	/// True only when no throw is in progress (throwState 0).
	/// </summary>
	public bool UseItemCheck()
	{
		bool _canUse = false;
		
		if ( throwState == 0 )
		{
			_canUse = true;
		}
		return _canUse;
	}
	
	/// <summary>
	/// Clears any pending throw and lowers the arm before the held item drops itself.
	/// </summary>
	public void DropItem()
	{
		ResetThrow();
		HoldItem( false );
	
		if ( itemHeld )
		{
			itemHeld.DropItem();
		}
	}
	
	public void NewItem( int itemType, int useRemaining )
	{
		GameObject newItem;
		
		if ( itemType != SCR_itemHandler.ITEM_NOOBTUBE ) // no body language needed for the noob tube
		{
			HoldItem( true );
		}
		
		// The held item spawns at the origin and is moved to the hand right after StartUp.
		newItem = Instantiate( SCR_main.itemHeldObj[itemType], Vector3.zero, Quaternion.identity ) as GameObject;
		itemHeld = newItem.GetComponent<SCR_itemHeld>();
		itemHeld.StartUp( useRemaining, this.transform, vehicle.id );
		
		itemHeld.UpdatePos( transform.rotation, hand.transform.position );
	}
	
	/// <summary>
	/// Keeps the held item on the hand bone and turned with the character; it does nothing when no
	/// item is held.
	/// </summary>
	public void UpdateItemPos()
	{
		if ( itemHeld )
		{
			itemHeld.UpdatePos( transform.rotation, hand.transform.position );
		}
	}
	
	public void Remove()
	{
		SCR_main.DestroyObj( gameObject );
	}
}
