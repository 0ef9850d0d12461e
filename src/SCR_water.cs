/*
 * Sets up and scrolls a two-layer water plane. StartUp loads two textures, places and scales this
 * object by the track scale, pairs it with its child named deeper, publishes its height as the
 * stage fall level, and applies the offsets. After that, Update advances each layer's texture
 * offset every frame. Update depends on StartUp having filled mesh and texSpeed.
 */
using UnityEngine;

public class SCR_water : MonoBehaviour
{

	///////////////////////////////////////////
	//Variables Hierarchy
	///////////////////////////////////////////
	
	Renderer[] mesh;
	float[] texSpeed;
	/// <summary>
	/// The second layer starts half a tile ahead of the first.
	/// </summary>
	float[] texOffset = new float[] {0, 0.5f};
	
	///////////////////////////////////////////
	//Setup Hierarchy
	///////////////////////////////////////////
	
	public void StartUp(int com, float trackScale)
	{
		texSpeed = new float[2];
		
		texSpeed[0] = 0.1f;
		texSpeed[1] = texSpeed[0] * 0.6f;
		
		string texPath = "Textures/Track/TEX_water_";
		Texture[] water = new Texture[]
			{
			Resources.Load(texPath + "0", typeof(Texture)) as Texture,
			Resources.Load(texPath + "1", typeof(Texture)) as Texture
		};
		
		mesh = new Renderer[]
			{
			GetComponent<Renderer>(),
			transform.Find("deeper").GetComponent<Renderer>()
		};
		
		// Any com other than 0 or 1 leaves the depth at 0; com 1 with trackScale 2 puts the water
		// at y = -25.
		float waterDepth = 0;
		if(com == 0)
		{
			waterDepth = -4.2f;	// 55
		}
		if(com == 1)
		{
			waterDepth = -12.5f;	// 100
		}
		
		// setup track size
		
		transform.position = Vector3.zero + (Vector3.up * waterDepth * trackScale);	// moves the world deeper
		
		float tileSize = 5000 * trackScale;
	
		transform.localScale = new Vector3(tileSize, 1, tileSize);
		
		// With trackScale 1 the tile is 5000 wide and the two layers repeat 27.5 and 23.5 times.
		float[] tileWater = new float[]{tileSize * 0.0055f, tileSize * 0.0047f};
		
		// set water texture
		for(int i = 0; i < 2; i ++)
		{
			mesh[i].material.SetTextureScale ("_MainTex", new Vector2(tileWater[i], tileWater[i]));
			mesh[i].material.mainTexture = water[i];
		}
		
		// set level death zone
		SCR_stage.fallLevel = transform.position.y;
		
		// show
		DisplayWater();
		
	}
	
	///////////////////////////////////////////
	//Update Hierarchy
	///////////////////////////////////////////
	
	void Update()
	{
		for(int i = 0; i < 2; i ++)
		{
			float step = texSpeed[i] * Time.deltaTime;
			
			if(step > 1){step = 1;}
			
			texOffset[i] += step;
			
			// Wrapping keeps each offset in [0, 1), and the clamp above stops one long frame from
			// adding more than a whole tile.
			if(texOffset[i] >= 1){texOffset[i] -=1;}
		}
		
		DisplayWater();

	}
	
	void DisplayWater()
	{
		for(int i = 0; i < 2; i ++)
		{
			mesh[i].material.SetTextureOffset ("_MainTex", new Vector2(texOffset[i], texOffset[i]));
		}		
	}
	
	
}
