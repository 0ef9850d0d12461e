/*
 * Holds one vehicle's single item slot and its nitro stock, and drives the on-screen buttons for
 * both. ChanceSetup must run first, because it fills the shared static tables that CollectItem
 * uses to roll a weighted item for a race position. CreateItemButton builds the buttons. RaceStart
 * shows the nitro button and starts polling the vehicle each frame to lock or unlock it, and
 * RaceFinish drops the held item and removes both buttons. UseItem checks the button and the
 * vehicle's character before throwing, and it empties the slot when the uses run out.
 */
using UnityEngine;
using System;
using System.Collections;

public class SCR_itemHandler : MonoBehaviour
{
	public const int ITEM_FROG = 0;
	public const int ITEM_LOL = 1;
	public const int ITEM_POPTART = 2;
	public const int ITEM_NOOBTUBE = 3;
	
	private SCR_vehicle vehicle;
	private SCR_icon itemButton;
	private SCR_icon nitroButton;
    [HideInInspector]
	public int useRemaining;
	
	/// <summary>
	/// One row per race position. Each row holds cumulative upper bounds from 0 to 100 for the
	/// seven pool entries.
	/// </summary>
	public static int[][] itemChance;
    /// <summary>
    /// This array and the next are indexed by pool entry: one gives the number of uses, the other
    /// the ITEM_ constant the entry grants.
    /// </summary>
    public static int[] itemUseTotal;
    public static int[] itemTypeActual;
	private int nitroStock;

    [HideInInspector]
	public int itemType = -1;
	private bool nitroReady = true;
	public bool nitroOn = false;
	
	public static string ItemNameWithId( int id )
	{
		switch( id )
		{
			case ITEM_FROG: { return "Frog"; }
			case ITEM_LOL: { return "LOL"; }
			case ITEM_POPTART: { return "Pop Tart"; }
			case ITEM_NOOBTUBE: { return "Noob Tube"; }	
		}
		
		// Any id outside the four constants asserts and then yields null.
		BFDebug.Assert( false );
		return null;
	}
	
	public string ItemName
	{
		get { return ItemNameWithId( this.itemType ); }
	}
	
	public void StartUp()
	{
        this.vehicle = gameObject.GetComponent<SCR_vehicle>();
	}
	
	public void CreateItemButton( int id, Vector2 _guiOffset, float guiScale )
	{
		Vector2 guiOffset = _guiOffset;
		
		// Shifts the button by half a unit depending on the local player count. With three
		// players, id 0 moves only up and the other ids also move right.
		if( SCR_main.localPlayerTotal == 2 )
		{
			guiOffset = new Vector2( _guiOffset.x, _guiOffset.y + 0.5f );
		}
		else if( SCR_main.localPlayerTotal == 3 )
		{
			if( id == 0 )
			{
				guiOffset = new Vector2( _guiOffset.x, _guiOffset.y + 0.5f );
			}
			else
			{
				guiOffset = new Vector2( _guiOffset.x + 0.5f, _guiOffset.y + 0.5f );
			}
		}
		else if( SCR_main.localPlayerTotal == 4 )
		{
			guiOffset = new Vector2( _guiOffset.x + 0.5f, _guiOffset.y + 0.5f );
		}
		
		GameObject itemButtonObj = Instantiate( SCR_input.itemButtonObj[0], Vector3.zero, Quaternion.identity ) as GameObject;
		this.itemButton = itemButtonObj.GetComponent<SCR_icon>();
		
		Vector2 pos;
		float texScale = 32.0f;
		
		if( SCR_input.mouseControl == true )
		{
			pos = new Vector2( 0.185f, 0.185f );
		}
		else
		{
			pos = new Vector2( 0.155f, 0.155f );
			texScale = 27.0f;
		}
		this.itemButton.scaleBase = new float[]{texScale, texScale};
		
		Vector2 offset = new Vector2( 0.0f, 0.0f ) + guiOffset;
		
		this.itemButton.StartUpOption( null, -1, -1, id );
		this.itemButton.StartUp( pos * guiScale, offset );
		this.itemButton.SetScaleMult( guiScale );
		this.itemButton.SetItemHandler( this );
	
		this.itemButton.AddIcon( 12 );
	
		float iconScale = texScale * 0.8f;
		this.itemButton.icon.scaleBase = new float[]{iconScale, iconScale};
		this.itemButton.SetScale();

		this.itemButton.SetActionIcon( 1 );
		this.itemButton.SetFlashLimit( 2 );
		this.itemButton.Vanish();
        
        // Stock comes from the player's stored nitro count, capped at the limit. The nitro button
        // is created only for a lone local player who has stock and has started the tutorial.
        nitroStock = MKSingleton<MKPlayer>.Instance.Nitros;
        if (nitroStock > MKDefaults.CONST_NITRO_LIMIT)
        {
            nitroStock = MKDefaults.CONST_NITRO_LIMIT;
        }
		
		if( nitroStock > 0 && SCR_main.localPlayerTotal == 1 && MKSingleton<MKPlayer>.Instance.HasStartedTutorial )
		{
			GameObject nitroButtonObj = Instantiate( SCR_input.itemButtonObj[1], Vector3.zero, Quaternion.identity ) as GameObject;
			this.nitroButton = nitroButtonObj.GetComponent<SCR_icon>();
			
			texScale = 20.0f;
			offset = new Vector2( 1.0f, 0.0f );
			
			if( SCR_input.mouseControl == true )
			{
				pos = new Vector2( -0.160f, 0.145f );
			}
			else
			{
				offset = new Vector2( 0.0f, 1.0f );
				pos = new Vector2( 0.275f, -0.15f );
				texScale = 20.0f;
			}
			this.nitroButton.scaleBase = new float[]{texScale, texScale};
			
			this.nitroButton.StartUpOption( " ", -1, -1, id );
			this.nitroButton.StartUp( pos * guiScale, offset );
			this.nitroButton.SetScaleMult( guiScale );
			this.nitroButton.SetItemHandler( this );
			
			this.nitroButton.SetActionIcon( 8 );
			this.nitroButton.SetFlashLimit( 2 );
			this.nitroButton.text.AlterText( this.nitroStock.ToString() );
			this.nitroButton.Vanish();
		}
	}
	
	public void RaceStart()
	{
		if( this.nitroButton != null )
		{
			this.nitroButton.Revive();
			
			this.StartCoroutine( "NitroCheck" );
		}
	}
	
	public void RaceFinish()
	{
		this.DropItem();
		
		if( this.itemButton != null )
		{
			this.itemButton.Kill();
		}
		
		if( this.nitroButton != null )
		{
			this.nitroButton.Kill();
		}
	}
	
	public bool CollectItem( int place )
	{
		bool collected = false;
		
		if( this.itemType == -1 )
		{
			// One frog is the fallback if the roll matches no range.
			this.itemType = ITEM_FROG;
			this.useRemaining = 1;
			
			int rando = UnityEngine.Random.Range( 0, 100 );

			// The roll selects the entry whose half-open range, from the previous bound up to its
			// own, contains it. Example for place 0, whose row is 40,70,100,0,0,0,0: a roll of 55
			// falls in [40,70), giving entry 1, a frog with three uses. Entries whose bound is not
			// above the previous one have empty ranges.
			for( int i = 0; i < itemChance[0].Length; ++i )
			{
				int upperBound = itemChance[place][i];
				int lowerBound = 0;
				
				if( i > 0 )
				{
					lowerBound = itemChance[place][i - 1];
				}
				
				if( rando >= lowerBound && rando < upperBound )
				{
                    this.itemType = itemTypeActual[i];
                    this.useRemaining = itemUseTotal[i];
				}
			}
			
			if( this.itemButton != null )
			{
				// The icon is set before Revive so the button reappears showing the new item.
				this.SetItemButtonTex();
			
				this.itemButton.Revive();
			}
			
            this.vehicle.character.NewItem( this.itemType, this.useRemaining );
			collected = true;
		}
		
		return collected;
	}

	public void UseItem( bool swiped )
	{
		bool canUse = true;

		if( this.itemButton != null )
		{
			// With touch controls every use goes through OptionSelect. With mouse control only a
			// swipe does, and a non-swipe use skips that check.
			if( SCR_input.mouseControl == false || ( SCR_input.mouseControl == true && swiped == true ) )
			{
				canUse = this.itemButton.OptionSelect();
			}
		}

		if( canUse == true )
		{
			canUse = this.vehicle.character.UseItemCheck();
		}
		
		if( canUse == true )
		{
			int throwResult = this.vehicle.character.ThrowItem();
			
			// Only a throw result of 1 spends a use; any other result leaves the count unchanged.
			if( throwResult == 1 )
			{
				this.useRemaining--;
				
				if( this.itemButton != null && this.useRemaining > 0 )
				{
					this.SetItemButtonTex();
				}
				
				if( this.useRemaining == 0 )
				{
					this.itemType = -1;
				}
			}
		}
	}

	private void SetItemButtonTex()
	{
		// Icons are grouped in threes by remaining uses: frog 0–2, LOL 3–5 and Noob Tube 6–8,
		// while Pop Tart always uses 9. Example: LOL with 2 uses left gives 2 - 1 + 3 = 4.
		int iconIndex = 0;
		
		if( this.itemType == SCR_itemHandler.ITEM_FROG )
		{
			iconIndex = this.useRemaining - 1 + ( 3 * 0 );
		}
		
		if( this.itemType == SCR_itemHandler.ITEM_LOL )
		{
			iconIndex = this.useRemaining - 1 + ( 3 * 1 );	
		}
		
		if( this.itemType == SCR_itemHandler.ITEM_POPTART )
		{
			iconIndex = 9;	
		}
		
		if( this.itemType == SCR_itemHandler.ITEM_NOOBTUBE )
		{
			iconIndex = this.useRemaining - 1 + ( 3 * 2 );	
		}
		
		this.itemButton.icon.renderer.material.mainTexture = SCR_gui.itemIconTex[iconIndex];
	}

	/// <summary>
	/// Unlocking also needs stock, but locking does not. nitroReady records the requested state
	/// even when zero stock leaves the button locked.
	/// </summary>
	public void EnableNitro( bool com )
	{
		if( this.nitroButton != null )
		{
			if( com == true )
			{
				if( this.nitroStock > 0 )
				{
					this.nitroButton.SetLock( 0 );
					this.nitroButton.SetTexture( 0 );
				}
			}
			else
			{
				this.nitroButton.SetLock( 1 );
				this.nitroButton.SetTexture( 1 );
			}
			
			this.nitroReady = com;
		}
	}
	
	/// <summary>
	/// Polls every frame and acts only on a change of state. It locks when controlOn is below 2,
	/// the vehicle is falling or a nitro is running, and it unlocks when all three conditions
	/// clear.
	/// </summary>
	private IEnumerator NitroCheck()
	{
		while( true )
		{
			if( this.nitroReady == true )
			{
                if (this.vehicle.controlOn < 2 || this.vehicle.falling || this.nitroOn)
				{
					this.EnableNitro( false );
				}
			}
			else
			{
                if (this.vehicle.controlOn == 2 && !this.vehicle.falling && !this.nitroOn)
				{
					this.EnableNitro( true );
				}
			}
			
			yield return null;
		}
	}
	
	public void UseNitro()
	{
		// Locking first and setting nitroOn keeps NitroCheck from unlocking the button while the
		// boost runs. One unit is then spent from both the local count and the player's stored
		// stock.
		this.EnableNitro( false );
		this.nitroOn = true;
		
        this.vehicle.UseNitro();
		
        MKSingleton<MKPlayer>.Instance.UseNitro();

		this.nitroStock--;
		this.nitroButton.text.AlterText( this.nitroStock.ToString() );

		if( this.nitroStock == 0 )
		{
			// At zero stock the polling stops and the button is removed, so it cannot be unlocked
			// again.
			this.StopCoroutine( "NitroCheck" );
			
			this.nitroButton.Kill();	
		}
	}
	
	public void DropItem()
	{
		// Does nothing when the slot is already empty, so RaceFinish can call it unconditionally.
		if( this.itemType >= 0 )
		{
			this.vehicle.character.DropItem();
			
			if( this.itemButton != null )
			{
				this.itemButton.Appear( false );
			}
			
			this.itemType = -1;
		}
	}
	
	/// <summary>
	/// Builds one row per race position, counting places from 0. Row i gives pool entry i+2 a bound
	/// of 100 and each earlier entry 30 less, floored at 0, so later places draw from later
	/// entries. When that peak index passes the last entry, the highest bound left is forced to
	/// 100, so every roll from 0 to 99 still has an entry. Example: row 0 is 40,70,100,0,0,0,0. Row
	/// 5 computes 0,0,0,0,10,40,70, and the 70 becomes 100.
	/// </summary>
	public static void ChanceSetup( int vehicleTotal )
	{
		// The pool order is frog ×1, frog ×3, LOL ×1, Noob ×1, LOL ×3, Noob ×3 and Pop Tart ×1, so
		// later places lean toward three-use LOL, three-use Noob Tube and Pop Tart.
		int itemTotal = 7;
		int GFROG1 = 0;
		int GFROG3 = 1;
		int GLOL1 = 2;
		int GLOL3 = 4;
		int GNOOB1 = 3;
		int GNOOB3 = 5;
		int GPOP1 = 6;
		
		SCR_itemHandler.itemChance = new int[vehicleTotal][];

		int i = 0;
		int j = 0;
		int l = 2;
		
		for( i = 0; i < vehicleTotal; ++i )
		{
			SCR_itemHandler.itemChance[i] = new int[itemTotal];
			
			int highestChance = 0;
			int highestID = 0;
	
			for( j = itemTotal - 1; j >= 0; --j )
			{
				int chance = 0;
				
				if( j <= l )
				{
					chance = 100 + ( ( j - l ) * 30 );
				}
				
				if( chance < 0 )
				{
					chance = 0;
				}
				
				if( chance > highestChance )
				{
					highestChance = chance;
					highestID = j;
				}
				
				SCR_itemHandler.itemChance[i][j] = chance;
			}

			SCR_itemHandler.itemChance[i][highestID] = 100;
			
			l++;
		}
        SCR_itemHandler.itemUseTotal = new int[itemTotal];
        SCR_itemHandler.itemUseTotal[GFROG1] = 1;
        SCR_itemHandler.itemUseTotal[GFROG3] = 3;
        SCR_itemHandler.itemUseTotal[GLOL1] = 1;
        SCR_itemHandler.itemUseTotal[GLOL3] = 3;
        SCR_itemHandler.itemUseTotal[GNOOB1] = 1;
        SCR_itemHandler.itemUseTotal[GNOOB3] = 3;
        SCR_itemHandler.itemUseTotal[GPOP1] = 1;

        SCR_itemHandler.itemTypeActual = new int[itemTotal];
        SCR_itemHandler.itemTypeActual[GFROG1] = ITEM_FROG;
        SCR_itemHandler.itemTypeActual[GFROG3] = ITEM_FROG;
        SCR_itemHandler.itemTypeActual[GLOL1] = ITEM_LOL;
        SCR_itemHandler.itemTypeActual[GLOL3] = ITEM_LOL;
        SCR_itemHandler.itemTypeActual[GNOOB1] = ITEM_NOOBTUBE;
        SCR_itemHandler.itemTypeActual[GNOOB3] = ITEM_NOOBTUBE;
        SCR_itemHandler.itemTypeActual[GPOP1] = ITEM_POPTART;
	}
}
