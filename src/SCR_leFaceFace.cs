/*
 * A spinning target with three pieces that vanish one per Hit. StartUp removes pieces ahead of
 * time by level: level 0 starts with one piece, level 1 with two and any other level with three.
 * Spin scrolls the texture while rotating, and it stops once hp reaches zero.
 */
using UnityEngine;
using System.Collections;

public class SCR_leFaceFace : MonoBehaviour 
{
	[HideInInspector]
	public int hp;
	
	Transform[] bone;
	Transform boneBase;
	float texOffset;
	Renderer mesh;
	
	public void StartUp( int level )
	{
		int boneTotal = 3;
		
		this.hp = boneTotal;
		
		this.boneBase = this.transform.Find( "BONE_base" );
		
		this.bone = new Transform[boneTotal];
		for( int i = 0; i < boneTotal; ++i )
		{
			this.bone[i] = this.boneBase.transform.Find( "BONE_" + i.ToString() );
		}
		
		if( level == 0 )
		{
			this.Hit( true );
			this.Hit( true );
		}
		else if( level == 1 )
		{
			this.Hit( true );
		}
		
		this.mesh = this.transform.Find( "MESH" ).renderer;
		
		this.StartCoroutine( "Spin" );
	}
	
	IEnumerator Spin()
	{
		while( true )
		{
			this.boneBase.Rotate( Vector3.right * -130.0f * Time.deltaTime );
			
			// Scrolls the texture at one unit per second, wrapping back below 1.
			float texInterval = Time.deltaTime * 1.0f;
			texInterval = Mathf.Clamp( texInterval, 0.0f, 1.0f );
			texOffset += texInterval;
			
			if( texOffset >= 1.0f )
			{
				texOffset -= 1.0f;
			}
			
			this.mesh.material.SetTextureOffset( "_MainTex", new Vector2( -texOffset, 0.0f ) );
			
			yield return null;
		}
	}
	
	public void Hit( bool initial )
	{
		// Removes the piece at index hp - 1, so pieces go from index 2 down to 0. Initial hits
		// skip the impact effect and its sound.
		int i = this.hp - 1;
		
		if( initial == false )
		{
			GameObject hitEffect = Instantiate( SCR_main.impactObj, bone[i].transform.position, bone[i].transform.rotation ) as GameObject;
			
			hitEffect.transform.parent = boneBase.transform;
			hitEffect.GetComponent<SCR_sound>().Play( 0 );
		}
		
		this.bone[i].transform.localScale = Vector3.zero;
		
		this.hp--;
		
		if( this.hp == 0 )
		{
			this.StopCoroutine( "Spin" );
		}
	}
}
