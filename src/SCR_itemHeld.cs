/*
 * Shows the item a vehicle holds as a set of bone pieces that hover above it, spin and shrink away
 * one per use. The Noob Tube id has no bones and instead passes launches and drops to its own
 * component. StartUp must run before Update, because it sizes the per-bone arrays that the other
 * methods index. UpdatePos sets hover targets that UpdateItem eases toward. DropItem switches to a
 * fallen mode in which pieces are thrown forward, bounce on two ray masks and shrink after a
 * countdown, and the object destroys itself once its last bone reaches zero scale.
 */
using UnityEngine;
using System;

public class SCR_itemHeld : MonoBehaviour
{
	public int id;
	public int boneTotal;
	public float scaleDefault;
	public float hoverY;
	public Vector3 hoverSpacing;
	public bool instantRemoval;
	public int autoDir;
	
	private Renderer mesh;
	private Transform[] bone;
	/// <summary>
	/// Each bone holds an offset and a scale, both stored as current and target. Each frame the
	/// current value eases toward the target.
	/// </summary>
	private Vector3[][] offset;
	private float[][] scale;
	
	public int useRemaining;
	/// <summary>
	/// Starts at 0 and drops by one per use. Every bone's hover slot shifts back one spacing step,
	/// so the remaining pieces slide into the places of spent ones.
	/// </summary>
	private int iOffset;
	
	/// <summary>
	/// acc holds the easing rate and the terminal vertical speed. bounceMult scales forward and
	/// vertical speed on each ground hit, and its negative factor reverses the fall.
	/// </summary>
	private float[] acc = new float[]{ 22.0f, -30.0f };
	private float[] bounceMult = new float[]{ 0.75f, -0.65f };
	
	private bool fading = false;
	
	private bool fallen = false;
	private float fallenCD;
	private int[] layerMask;
	private float[] forwardSpeed;
	private float[] ySpeed;
	
	private bool hasBones = true;
	private SCR_noobTube noobTube;
	
	public void StartUp( int _useRemaining, Transform target, int vehicleID )
	{
		int i;
		
		// Starts full and is then used down to the requested count, so already-spent pieces
		// disappear. Noob Tube takes the requested count directly.
		this.useRemaining = this.boneTotal;
		
		this.bone = new Transform[this.boneTotal];
		this.offset = new Vector3[this.boneTotal][];
		this.scale = new float[this.boneTotal][];
		
		if( this.id == SCR_itemHandler.ITEM_NOOBTUBE )
		{
			this.noobTube = this.GetComponent<SCR_noobTube>();
			this.noobTube.StartUp( target, vehicleID );
			
			this.mesh = this.renderer;
			
			this.hasBones = false;
			this.useRemaining = _useRemaining;
		}
		
		// Spreads the bones evenly around the ring; with three bones each one is turned a further
		// 120 degrees.
		float angle = 360.0f / this.boneTotal;

		if( this.hasBones == true )
		{
			for( i = 0; i < this.boneTotal; ++i )
			{
				bone[i] = this.transform.Find( "BONE_" + i.ToString() );
				this.bone[i].transform.Rotate( Vector3.right * ( angle * i ) );
			
				this.offset[i] = new Vector3[2];
				
				this.scale[i] = new float[]{0.0f, 1.0f};
			}
			
			// Example: boneTotal 3 with _useRemaining 1 calls UseItem twice, which removes bones 0
			// and 1 and leaves iOffset at -2.
			while( this.useRemaining > _useRemaining )
			{
				this.UseItem();
			}
		}
		
		for( i = 0; i < this.bone.Length; ++i )
		{
			// Snaps the current scale to the target, so pieces start at full or zero size without
			// easing in.
			this.scale[i][0] = this.scale[i][1];
			this.DisplayScale( i );
		}

		if( this.id != SCR_itemHandler.ITEM_NOOBTUBE )
		{
			this.mesh = this.transform.Find( "MESH" ).GetComponent<Renderer>();
		}
		
		this.mesh.material.mainTexture = SCR_main.itemTex[id];
		
		if( this.id == SCR_itemHandler.ITEM_LOL )
		{
			this.mesh.material.SetFloat( "_Outline", 0.015f );
		}
		
		this.UpdateItem();
	}
	
	void Update()
	{
		this.UpdateItem();
		
		if( this.fallen == true && this.hasBones == true )
		{
			this.UpdateFallen();
		}
	}
	
	private void UpdateItem()
	{
		for( int i = 0; i < this.bone.Length; ++i )
		{
			this.offset[i][0] = Vector3.Lerp( this.offset[i][0], this.offset[i][1], Time.deltaTime * 5.50f );

			if( this.scale[i][0] != this.scale[i][1] )
			{
				this.scale[i][0] = Mathf.MoveTowards( this.scale[i][0], this.scale[i][1], Time.deltaTime * 5.50f );
				
				this.DisplayScale( i );
				
				if( this.fading == true )
				{
					// Only the last bone is checked, because bones are spent from index 0 upward
					// or all shrink together after a fall.
					if( i == this.bone.Length - 1 && this.scale[i][0] == 0.0f && this.scale[i][1] == 0.0f )
					{
						SCR_main.DestroyObj( this.gameObject );
					}
				}
			}
			
			if( this.fallen == false && this.scale[i][0] > 0.0f )
			{
				this.bone[i].transform.Rotate( Vector3.right * 90.0f * Time.deltaTime );
			}
		}
	}
	
	public Vector3 UseItem()
	{
		int index = 0;
		
		Vector3 bonePos = Vector3.zero;
		
		if( this.hasBones == true )
		{
			// Bones are spent from index 0 upward: with 3 bones and 3 remaining, the first use
			// takes bone 0. The returned position is that bone's position, and Noob Tube returns
			// zero.
			index = this.bone.Length - this.useRemaining;
	
			this.scale[index][1] = 0.0f;
			
			// With instantRemoval the piece vanishes at once and the object is destroyed on the
			// last use. Otherwise the piece shrinks and the object fades out.
			if( this.instantRemoval == true )
			{
				this.scale[index][0] = 0.0f;
				this.DisplayScale( index );
			}
			
			this.useRemaining--;
			this.iOffset--;
			
			if( this.useRemaining == 0 )
			{
				if( this.instantRemoval == false )
				{
					this.fading = true;
				}
				else
				{
					SCR_main.DestroyObj( this.gameObject );
				}
			}
			
			bonePos = this.bone[index].transform.position;
		}
		else
		{
			this.useRemaining--;
			
			if( this.noobTube != null )
			{
				this.noobTube.Launch();
				
				if( this.useRemaining == 0 )
				{
					this.noobTube.Kill();
				}
			}
		}
		
		return bonePos;
	}
	
	private void DisplayScale( int i )
	{
		float val = this.scale[i][0] * this.scaleDefault;
		this.bone[i].transform.localScale = new Vector3( val, val, val );
	}

	public void UpdatePos( Quaternion rot, Vector3 pos )
	{
		if( id != SCR_itemHandler.ITEM_NOOBTUBE )
		{
			if( this.fallen == false )
			{
				this.transform.position = pos;
				this.transform.rotation = rot;
				
				for( int i = 0; i < this.bone.Length; ++i )
				{
					this.offset[i][1] = ( Vector3.up * this.hoverY ) + ( ( ( this.transform.right * this.hoverSpacing.x ) + ( this.transform.up * this.hoverSpacing.y ) + ( this.transform.forward * this.hoverSpacing.z ) ) * ( i + this.iOffset ) );
					
					this.bone[i].transform.position = pos + this.offset[i][0];	
				}
			}
			else
			{
				this.UpdateFallenFixed();
			}
		}
	}
	
	public void DropItem()
	{
		if( this.fallen == false )
		{
			this.fallen = true;

			if( this.hasBones == true )
			{
				this.fallenCD = 1.40f;
				
				// Two layer masks are tried in order by UpdateFallenFixed, and the first one that
				// hits wins.
				this.layerMask = new int[]{ 256, 512 };
				
				this.ySpeed = new float[this.bone.Length];
				this.forwardSpeed = new float[this.bone.Length];
				
				for( int i = 0; i < this.bone.Length; ++i )
				{
					if( this.scale[i][0] > 0.0f )
					{
						// Only visible pieces get launch speeds; spent pieces keep zero and are
						// skipped from then on.
						this.ySpeed[i] = UnityEngine.Random.Range( 5.0f, 7.5f );
						this.forwardSpeed[i] = UnityEngine.Random.Range( 4.5f, 5.75f );
					}
				}
			}
			else if( this.noobTube != null )
			{
				this.noobTube.Explode();
			}
		}
	}

	private void UpdateFallen()
	{
		int i;
		
		for( i = 0; i < this.bone.Length; ++i )
		{
			if( this.scale[i][0] > 0.0f )
			{
				// Vertical speed eases toward -30 at 22 per second, acting as capped gravity.
				this.ySpeed[i] = Mathf.MoveTowards( this.ySpeed[i], this.acc[1], Time.deltaTime * this.acc[0] );
			}
		}
		
		if( this.fallenCD > 0.0f )
		{
			this.fallenCD = Mathf.MoveTowards( this.fallenCD, 0.0f, Time.deltaTime );

			// After the 1.4 s countdown every piece's target scale is set to zero and fading
			// starts, which leads to destruction.
			if( this.fallenCD == 0.0f )
			{
				this.fading = true;

				for( i = 0; i < this.scale.Length; ++i )
				{
					this.scale[i][1] = 0.0f;
				}
			}
		}
	}
	
	private void UpdateFallenFixed()
	{
		// Each ray starts 0.5 above the piece and reaches 0.75 down, so it finds ground up to 0.25
		// below. On a hit the piece snaps to the hit height, forward speed is multiplied by 0.75
		// and vertical speed by -0.65. Example: -10 becomes 6.5 upward.
		float distance = 0.5f;

		float vertDist = distance + 0.25f;
		
		for( int i = 0; i < this.bone.Length; ++i )
		{
			if( this.scale[i][0] > 0.0f )
			{
				RaycastHit hit;
				
				int hitRef = -1;
				
				this.bone[i].transform.position += ( ( ( this.bone[i].transform.forward * this.forwardSpeed[i] ) + ( Vector3.up * this.ySpeed[i] ) ) * Time.deltaTime );

				for( int j = 0; j < 2; ++j )
				{
					if( hitRef == -1 )
					{
						Ray ray = new Ray( this.bone[i].transform.position + ( Vector3.up * distance ), -Vector3.up );
						
						if( Physics.Raycast( ray, out hit,  vertDist, this.layerMask[j] ) )
						{
							hitRef = i;

							this.bone[i].transform.position = new Vector3( this.bone[i].transform.position.x, hit.point.y, this.bone[i].transform.position.z );
							this.forwardSpeed[i] *= this.bounceMult[0];
							this.ySpeed[i] *= bounceMult[1];
						}
					}
				}
			}
		}
	}
}
