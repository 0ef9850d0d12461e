/*
 * Spawns the track's jump pads from course data and gives each one a launch power chosen by the
 * track and the pad's event index. It then merges their meshes into this object's single mesh.
 * Update pulses the shared material colour back and forth between two tints.
 */
using UnityEngine;

public class SCR_jumpPadControl : MonoBehaviour
{
	private float[] glow = new float[]{ 0.0f, 1.0f, 2.5f };
	private Vector3[] colour = new Vector3[]{ new Vector3( 0.396f, 1.0f, 0.949f ), new Vector3( 0.353f, 1.0f, 0.302f ) };
	
	public void StartUp( float trackScale )
	{
		SCR_courseData cData = GameObject.FindWithTag( "GameController" ).GetComponent<SCR_courseData>();
		
		GameObject prefab = Resources.Load( "Objects/Track/OBJ_jumpPad", typeof( GameObject ) ) as GameObject;
		GameObject[] pads = new GameObject[cData.jump_dir.Length];
		
		// Tracks other than 0, 1 and 2 keep a single power of zero, so there every pad event must
		// be 0.
		float[] power = new float[1];
		
		if( SCR_main.track == 0 )
		{
			power = new float[]{ 9.0f, 30.5f, 21.5f };
		}
		
		if( SCR_main.track == 1 )
		{
			power = new float[]{ 15.0f, 32.0f };
		}
		
		if( SCR_main.track == 2 )
		{
			power = new float[]{ 30.0f, 22.0f, 28.0f };
		}

		for( int i = 0; i < cData.jump_dir.Length; ++i )
		{
			// Pad direction steps by 45 degrees, and only the x scale follows the pad width and
			// track scale.
			pads[i] = Instantiate( prefab, cData.jump_pos[i] * trackScale, Quaternion.Euler( new Vector3( 270.0f, cData.jump_dir[i] * 45, 0.0f ) ) ) as GameObject;
			pads[i].transform.localScale = new Vector3( cData.jump_width[i] * 7.5f * trackScale, 12.5f, 12.5f );
			pads[i].GetComponent<SCR_jumpPad>().jumpPower = power[cData.jump_event[i]];
			
			pads[i].transform.parent = this.transform;
		}
		
		renderer.material.mainTexture = Resources.Load( "Textures/Track/TEX_jumpPad", typeof( Texture ) ) as Texture;
		renderer.material.SetTexture( "_ToonShade", null );
		
		MeshFilter filter = GetComponent<MeshFilter>();
		
		CombineInstance[] combine = new CombineInstance[pads.Length];
		
		for( int i = 0; i < pads.Length; ++i )
		{
			combine[i].mesh = pads[i].GetComponent<MeshFilter>().sharedMesh;
	        combine[i].transform = pads[i].transform.localToWorldMatrix;
	        
			// Each pad's MeshFilter is removed after its mesh is copied, so only the combined mesh
			// is drawn while the pad objects stay in place.
			Destroy( pads[i].GetComponent<MeshFilter>() );
		}
		
  		filter.mesh.CombineMeshes( combine );
  		
		this.DisplayColour();
	}
	
	
	void Update()
	{
		// glow[0] moves toward glow[1] at 2.5 per second, and the target flips between 0 and 1 on
		// arrival, so one sweep takes 0.4 s.
		this.glow[0] = Mathf.MoveTowards( this.glow[0], this.glow[1], Time.deltaTime * this.glow[2] );
		
		if( this.glow[0] == this.glow[1] )
		{
			if( this.glow[1] == 1.0f )
			{
				this.glow[1] = 0.0f;
			}
			else
			{
				this.glow[1] = 1.0f;
			}
		}
		
		this.DisplayColour();
	}
	
	private void DisplayColour()
	{
		Vector3 final = Vector3.Lerp( this.colour[0], this.colour[1], this.glow[0] );
		
		this.renderer.material.SetColor( "_Color", new Color( final.x, final.y, final.z, 1.0f ) );
	}
}
