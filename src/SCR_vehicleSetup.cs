/*
 * Holds per-vehicle tuning for a kart: hit radius, tire placement and scale, flame, drift-spark
 * and wing offsets, shake strength, and hull and track textures. Nothing is filled until StartUp
 * is called with an id. It resets a few defaults, runs the branch that matches ids 0 to 3, mirrors
 * the glide wing, then calls TextureSetup. TextureSetup needs colourTotal, id and tracksOn to be
 * set already, so it must run last.
 */
using UnityEngine;

public class SCR_vehicleSetup : MonoBehaviour
{
	//=====================================
	// INSTANCE PROPERTIES
	//=====================================

	// GETTERS and SETTERS
	private int id;
	/// <summary>
	/// Casts the stored id straight to the enum, so the id given to StartUp has to line up with the
	/// enum's numeric values.
	/// </summary>
	public VehicleType KartType
	{
		get
		{
			return (VehicleType) id;
		}
	}
	
	// input
	public float hitRadius;

	// flame
	public int flameTotal;
	/// <summary>
	/// Each branch fills two entries, matching the flameTotal default of 2.
	/// </summary>
	public Vector3[] flameOffset;
	public Vector3 flameRot;

	// drift spark
	public Vector3 driftSparkOffset;
	public float driftSparkScaleX;

	// shake
	public float shakeMult;

	// wings
	public Vector3[] glideWingOffset = new Vector3[2];
	public Vector3 dashWingOffset;
	
	// texture
	public Texture[] tex;
	public int colourTotal;
	
	// tires
	public Vector3[] tireOffset;
	/// <summary>
	/// Indexed like tireOffset: entries 0 and 1 are the pair with positive z and entries 2 and 3
	/// the pair with negative z, and each pair is mirrored in x.
	/// </summary>
	public float[] tireScale;
	
	// tracks
	public bool tracksOn;
	public Texture tracksTex;
	public bool axlesOn;
	
	//// INIT ////
	
	public void StartUp(int _id)
	{
		// These defaults are written before the id branches; only the id 3 branch overrides
		// tracksOn and axlesOn.
		id = _id;
		flameTotal = 2;
		tracksOn = false;
		axlesOn = true;
		
		///////////////////////////////////////////
		//Vehicle 0 - B
		///////////////////////////////////////////
		
		if(id == 0)
		{
			hitRadius = 0.8f;
			
			tireScale = new float[]{1f, 1f, 1.33f, 1.33f};
			
			tireOffset = new Vector3[]
				{
				new Vector3(-0.51f, 0.21f, 0.4845f), new Vector3(0.51f, 0.21f, 0.4845f),
				new Vector3(-0.5524f, 0.2755f, -0.4844f), new Vector3(0.5524f, 0.2755f, -0.4844f)
			};
			
			flameOffset = new Vector3[]{new Vector3(-0.6f, 0f, -0.301f), new Vector3(-0.6f, 0f, 0.301f)};
			flameRot = new Vector3(0, 270, 0);
			driftSparkOffset = new Vector3(0, 0.09f, -0.65f);
			driftSparkScaleX = 5.35f;
			shakeMult = 1.5f;
			
			// Only the left wing is set here, and 0.6410332 / 2 gives a height of 0.3205166; the
			// right wing is derived after the branches.
			glideWingOffset[0] = new Vector3(-0.54f, (0.6410332f / 2), 0.03f);
			dashWingOffset = new Vector3(-0.20973f, 0, -0.39139f);
			
			// Sets how many hull textures TextureSetup loads for this vehicle; ids 1 to 3 use 3.
			colourTotal = 4;
		}
		
		///////////////////////////////////////////
		//Vehicle 1 - Popstar
		///////////////////////////////////////////
		
		if(id == 1)
		{
			hitRadius = 0.8f;
			
			tireScale = new float[]{0.6f, 0.6f, 1.16f, 1.16f};
			
			tireOffset = new Vector3[]
				{
				new Vector3(-0.37834f, 0.12176f, 0.72375f), new Vector3(0.37834f, 0.12176f, 0.72375f),
				new Vector3(-0.63132f, 0.24056f, -0.57892f), new Vector3(0.63132f, 0.24056f, -0.57892f)
			};
			
			flameOffset = new Vector3[]{new Vector3(-0.6f, 0f, -0.301f), new Vector3(-0.6f, 0f, 0.301f)};
			flameRot = new Vector3(0, 270, 0);
			driftSparkOffset = new Vector3(0, 0.09f, -0.65f);
			driftSparkScaleX = 5.35f;
			shakeMult = 1.3f;
			
			glideWingOffset[0] = new Vector3(-0.34f, 0.14f, -0.05f);
			dashWingOffset = new Vector3(-0.28f, 0, -0.49f);
			
			colourTotal = 3;
		}
		
		///////////////////////////////////////////
		//Vehicle 2 - Icecream
		///////////////////////////////////////////
		
		if(id == 2)
		{
			hitRadius = 0.8f;
			
			tireScale = new float[]{0.71f, 0.71f, 1.2f, 1.2f};
			
			tireOffset = new Vector3[]
				{
				new Vector3(-0.475f, 0.14508f, 0.67944f), new Vector3(0.475f, 0.14508f, 0.67944f),
				new Vector3(-0.5479f, 0.23976f, -0.57892f), new Vector3(0.5479f, 0.23976f, -0.57892f)
			};
			
			flameOffset = new Vector3[]{new Vector3(-0.42f, 0f, -0.301f), new Vector3(-0.42f, 0f, 0.301f)};
			flameRot = new Vector3(0, 270, 0);
			driftSparkOffset = new Vector3(0, 0.09f, -0.65f);
			driftSparkScaleX = 5.35f;
			shakeMult = 1.1f;
			
			glideWingOffset[0] = new Vector3(-0.39f, 0.17f, 0.01f);
			dashWingOffset = new Vector3(-0.25f, 0, -0.45f);
			
			colourTotal = 3;
		}
		
		///////////////////////////////////////////
		//Vehicle 3 - Hover Tank
		///////////////////////////////////////////
		
		if(id == 3)
		{
			hitRadius = 0.9f;
			
			tireScale = new float[]{0.61f, 0.61f, 1.2f, 1.2f};
			
			tireOffset = new Vector3[]
				{
				new Vector3(-0.40784f, 0.13659f, 0.69479f), new Vector3(0.40784f, 0.13659f, 0.69479f),
				new Vector3(-0.40947f, 0.27145f, -0.56412f), new Vector3(0.40947f, 0.27145f,  -0.56412f)
			};
			
			flameOffset = new Vector3[]{new Vector3(-0.4f, 0f, -0.23f), new Vector3(-0.4f, 0f, 0.23f)};
			flameRot = new Vector3(0, 270, 0);
			driftSparkOffset = new Vector3(0, 0.09f, -0.65f);
			driftSparkScaleX = 5.35f;
			shakeMult = 1.5f;
			
			glideWingOffset[0] = new Vector3(-0.54f, (0.6410332f / 2), -0.27f);
			dashWingOffset = new Vector3(-0.26f, 0, -0.45f);
			
			colourTotal = 3;
			// This is the only vehicle that swaps axles for tracks, which also makes TextureSetup
			// load a tracks texture.
			tracksOn = true;
			axlesOn = false;
		}
		
		// Mirrors the left glide wing across x, e.g. id 1's (-0.34, 0.14, -0.05) becomes (0.34,
		// 0.14, -0.05). An id outside 0 to 3 runs no branch, so every per-vehicle field keeps the
		// value it already had.
		glideWingOffset[1] = new Vector3(glideWingOffset[0].x * -1, glideWingOffset[0].y, glideWingOffset[0].z);
		TextureSetup();
		
	}
	
	
	/// <summary>
	/// Rebuilds tex with colourTotal slots and loads each hull by id and colour index, e.g. id 2
	/// with colourTotal 3 loads TEX_hull_2_0 to TEX_hull_2_2. A resource that isn't found leaves a
	/// null slot.
	/// </summary>
	void TextureSetup()
	{
		int i = 0;

		// hull
		string texNameHull = "Textures/Vehicle/Hull/TEX_hull_";
		tex = new Texture[colourTotal];
		for(i = 0; i < colourTotal; i ++){ tex[i] = Resources.Load(texNameHull + id.ToString() + "_" + i.ToString(), typeof(Texture)) as Texture; }


		// tracks tex
		if(tracksOn)
		{
			string texNameTracks = "Textures/Vehicle/Tracks/TEX_tracks_";
			// Assigned only when tracksOn is true; otherwise tracksTex keeps its previous value.
			tracksTex = Resources.Load(texNameTracks + id.ToString(), typeof(Texture)) as Texture;
		}
		
		
	}
	

}
