/*
 * Attaches an accessory model to a vehicle's base bone and sets it up by id: id 1 places two bones
 * from the setup offsets and sets a glide wing level, id 2 hands off to a face component, and id 3
 * starts a dash wing. StartUp must run before Appear because it assigns mesh.
 */
using UnityEngine;

public class SCR_accessory : MonoBehaviour 
{
	
	//---------------------------------------------------------
	//Variables
	public int id;
	public Texture[] tex;
	Transform[] bone;
	[HideInInspector]
	public Renderer mesh;
	//---------------------------------------------------------
	
	//---------------------------------------------------------
	//initial setup
	/*********************************
	input:
	SCR_vehicle -> emblem is parented to
	int hullType -> vehicle hull type
	int level -> accesory level
	*********************************/
	public void StartUp(SCR_vehicle v, int hullType, int level)
	{
		int i = 0;
		SCR_vehicleSetup vs = v.GetComponent<SCR_vehicleSetup>();
		
		transform.parent = v.boneBase.transform;

		// mesh is only assigned inside the id 1, 2 and 3 branches, and the texture line at the end
		// relies on it.
		if(id == 1)
		{
			transform.localEulerAngles = new Vector3(0,0,90);
			bone = new Transform[2];
			for(i=0;i<bone.Length;i++)
			{
				// Children named BONE_0 and BONE_1 must exist; each one is moved to the
				// glideWingOffset entry with the same index.
				bone[i] = transform.Find("BONE_"+i);
				bone[i].transform.localPosition = vs.glideWingOffset[i];
			}
			mesh = transform.Find("MESH").renderer;
			// The glide wing level is one above the accessory level, so level 0 gives 1.
			v.SetGlideWing(level+1);
		}
		if(id == 2)
		{			
			transform.localEulerAngles = new Vector3(0,0,90);
			mesh = transform.Find("MESH").renderer;
			v.leFaceFace = GetComponent<SCR_leFaceFace>();
			v.leFaceFace.StartUp(level);
		}
		if(id == 3)
		{
			mesh = renderer;			
			transform.localEulerAngles = new Vector3(0,270,90);
			GetComponent<SCR_dashWing>().StartUp(this, v, level);
			transform.localPosition = vs.dashWingOffset;
		}

		//texture
		mesh.material.mainTexture = tex[0];
	}
	
	/*appear*/
	public void Appear(bool com)
	{
		mesh.enabled = com;
	}
	//---------------------------------------------------------

}
