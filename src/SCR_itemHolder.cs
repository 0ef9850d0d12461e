/*
 * Places the track's pickups from course data, with id 0 for items and any other id for coins.
 * Item pickups bob on a shared hover wave: each frame the wave value is appended to a 100-entry
 * history, and each pickup reads the entry at its random moveSlot, so all pickups trace the same
 * motion at different delays. Coins are positioned once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCR_itemHolder : MonoBehaviour
{
	private SCR_item[] bone;
	private Vector3[] bonePosDefault;

	private int id;
	
	private float[] hover = new float[2];
	private float hoverSpeed = 0.6f;
	private int hoverDir = 1;
	
	private List<float> hoverList = new List<float>();
	
	public void StartUp( int _id, float trackScale, SCR_courseData cData )
	{
		this.id = _id;
		string boneName;
		
		int i = 0;
		
		// All 30 child bones are first parked far below the track. Only as many as the course data
		// lists are set up, so the rest stay hidden.
		for( i = 0; i < 30; ++i )
		{
			boneName = this.GetBoneName( i );
			
			this.transform.Find( boneName ).transform.position = new Vector3( 0.0f, -5000.0f, 0.0f );
		}

		if( this.id == 0 )
		{
			this.bone = new SCR_item[cData.item_dir.Length];
		}
		else
		{
			this.bone = new SCR_item[cData.coin_dir.Length];
		}

		this.bonePosDefault = new Vector3[this.bone.Length];
		
		for( i = 0; i < this.bone.Length; ++i )
		{
			boneName = this.GetBoneName( i );
			
			this.bone[i] = this.transform.Find( boneName ).gameObject.AddComponent<SCR_item>();
			this.bone[i].StartUp( this.id );
		
			if( id == 0 )
			{
				this.bonePosDefault[i] = cData.item_pos[i] * trackScale + Vector3.up * 1.3f;

				this.bone[i].transform.Rotate( Vector3.forward * ( cData.item_dir[i] * 45 ) );
			}
			else
			{
				this.bone[i].transform.position = cData.coin_pos[i] * trackScale + Vector3.up * 1.1f;
				
				this.bone[i].transform.Rotate( Vector3.forward * ( cData.coin_dir[i] * 45 ) );
			}
		}
		
		if( this.id == 0 )
		{
			// Prefills the history to 100 entries, so every moveSlot from 0 to 99 is valid before
			// the first frame.
			for( i = 0; i < 100; ++i )
			{
				this.UpdateHover();
			}
			
			this.StartCoroutine( this.ItemUpdate() );
		}
	}
	
	private string GetBoneName( int com )
	{
		// Pads the number to two digits: 7 gives BONE_07 and 12 gives BONE_12.
		string str = "BONE_";
		
		if( com < 10 )
		{
			str += "0";
		}
		
		str += com.ToString();
		
		return str;
	}
	
	private IEnumerator ItemUpdate()
	{
		while( true )
		{
			// The history stops advancing while time is paused.
			if( Time.timeScale > 0.0f )
			{
				this.UpdateHover();

				for( int i = 0; i < this.bone.Length; ++i )
				{
					this.bone[i].transform.position = this.bonePosDefault[i] + ( Vector3.up * this.hoverList[this.bone[i].moveSlot] );
				}
			}

			yield return null;
		}
	}

	private void UpdateHover()
	{
		// hover[1] is a triangle wave clamped between -1 and 1, with steps scaled by counterMult.
		// hover[0] closes 6% of the gap each call, which rounds the turns, and half of that value
		// is stored.
		this.hover[1] += ( this.hoverSpeed * this.hoverDir ) * SCR_main.counterMult;
		
		if( this.hoverDir == 1 )
		{
			if( this.hover[1] >= 1.0f )
			{
				this.hover[1] = 1.0f;
				
				this.hoverDir = -1;
			}
		}
		else
		{
			if( this.hover[1] <= -1.0f )
			{
				this.hover[1] = -1.0f;
				
				this.hoverDir = 1;	
			}
		}

		this.hover[0] = Mathf.Lerp( this.hover[0], this.hover[1], 0.06f );
		
		this.hoverList.Add( this.hover[0] * 0.50f );
		
		if( this.hoverList.Count > 100 )
		{
			this.hoverList.RemoveAt( 0 );
		}
	}
	
	public void RespawnAll()
	{
		for( int i = 0; i < this.bone.Length; ++i )
		{
			this.bone[i].Respawn();
		}
	}
}
