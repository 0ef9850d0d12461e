/*
 * A track pickup that sets up its own trigger box, tag and size from its id, shrinks to nothing
 * when collected and spawns a collect effect that drifts with the collector's velocity. Id 0
 * pickups start a 1.25 second timer and then grow back, and they can be collected again only once
 * fully grown. Pickups with other ids play a sound on collection and stay hidden until Respawn is
 * called.
 */
using UnityEngine;
using System.Collections;

public class SCR_item : MonoBehaviour 
{
	[HideInInspector] public int id;
	[HideInInspector] public int moveSlot;
	
	private GameObject effect;
	private Vector3 effectVel;
	
	private bool isActive = true;

	/// <summary>
	/// Index 0 is the current scale factor and index 1 the target. The drawn size is the current
	/// factor times scaleDefault.
	/// </summary>
	private float[] scale = new float[]{1.0f, 1.0f};
	private float scaleDefault = 17.0f;
	
	public void StartUp( int _id )
	{
		id = _id;
		
		Vector2 size;
		if( id == 0 )
		{
			size = new Vector2( 0.230f, 0.09f );
			scaleDefault = 17.0f;
			gameObject.tag = "Item";
		}
		else
		{
			size = new Vector2( 0.325f, 0.165f );
			scaleDefault = 11.0f;
			gameObject.tag = "Coin";
		}
		
		gameObject.AddComponent<BoxCollider>();
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		
		boxCollider.size = new Vector3( size.x, size.y, size.x );
		boxCollider.isTrigger = true;
		
		SetMoveSlot();
		
		DisplayScale();
	}
	
	void FixedUpdate()
	{
		if( effect != null )
		{
			effect.transform.position += effectVel * Time.deltaTime;
		}
	}
	
	public bool Collect( Vector3 vel )
	{
		bool collected = false;
		
		if( isActive == true )
		{
			collected = true;
			
			// A fresh zeroed array sets both current and target to 0, so a later UpdateScale grows
			// the pickup from nothing.
			scale = new float[2];
			transform.localScale = Vector3.zero;
			
			isActive = false;
			
			effect = Instantiate( SCR_main.itemCollectObj[id], transform.position, transform.rotation ) as GameObject;
			effectVel = vel * 0.7f;
			
			if( id == 0 )
			{
				// Gives the pickup a new random index into the holder's hover history, so it bobs
				// at a different delay after respawning.
				SetMoveSlot();
				StartCoroutine( "RespawnTimer" );
			}
			else
			{
				effect.GetComponent<SCR_sound>().Play( 0 );
			}
		}
		
		return collected;
	}
	
	private IEnumerator RespawnTimer()
	{
		yield return new WaitForSeconds( 1.25f );
		Respawn();
	}
	
	public void Respawn()
	{
		scale[1] = 1.0f;
		
		StartCoroutine( "UpdateScale" );
	}
	
	private IEnumerator UpdateScale()
	{
		while( true )
		{
			scale[0] = Mathf.MoveTowards( scale[0], scale[1], Time.deltaTime * 3.50f );
			DisplayScale();
			
			// Exact equality works because MoveTowards lands exactly on its target. At 3.5 per
			// second, regrowth from 0 takes about 0.29 s.
			if( scale[0] == 1.0f && scale[1] == 1.0f )
			{
				isActive = true;
				StopCoroutine( "UpdateScale" );
			}
			
			yield return null;
		}
	}
	
	private void DisplayScale()
	{
		float val = scale[0] * scaleDefault;
		transform.localScale = new Vector3( val, val, val );
	}
	
	private void SetMoveSlot()
	{
		moveSlot = Random.Range( 0, 100 );
	}
}
