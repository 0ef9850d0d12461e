/*
 * Builds all of a course's boost pads as one mesh. It spawns a pad prefab for each entry in the
 * course data found on the GameController-tagged object, places and scales each pad, then combines
 * their meshes into this object's MeshFilter. The pad objects remain as children with their
 * MeshFilters removed.
 */
using UnityEngine;

public class SCR_boostPadControl : MonoBehaviour 
{
	
	//-------------------------------------------------------------------------------------------------
	//Setup
	
	/*initiate*/
	public void StartUp(float trackScale, float offsetFinishLine)
	{
		SCR_courseData courseData = GameObject.FindWithTag("GameController").GetComponent<SCR_courseData>();
		GameObject prefab = Resources.Load("Objects/Track/OBJ_boostPad", typeof(GameObject)) as GameObject;
		GameObject[] boostPads = new GameObject[courseData.boost_dir.Length];
		int i = 0;
		for(i = 0; i < courseData.boost_dir.Length; ++i)
		{
			// Direction is stored in 45-degree steps, so boost_dir 3 gives a yaw of 135; positions
			// scale with trackScale and are raised by offsetFinishLine. boost_pos and boost_width
			// are read with the same index as boost_dir.
			boostPads[i] = Instantiate(prefab, courseData.boost_pos[i]*trackScale + Vector3.up*offsetFinishLine, Quaternion.Euler(new Vector3(0,courseData.boost_dir[i]*45, 0))) as GameObject;
			// Width is scaled by 10 and by trackScale, height is 1 and depth is fixed at 20.
			boostPads[i].transform.localScale = new Vector3(courseData.boost_width[i]*10f*trackScale, 1f, 20f);
			boostPads[i].transform.parent = transform;
		}
		
		//add mesh
		renderer.material.mainTexture = Resources.Load("Textures/Track/SPR_boostPad", typeof(Texture)) as Texture;
		MeshFilter filter = GetComponent<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[boostPads.Length];
		for(i = 0; i < boostPads.Length; ++i)
		{
			combine[i].mesh = boostPads[i].GetComponent<MeshFilter>().sharedMesh;
			// localToWorldMatrix bakes each pad's placement, rotation and scale into the combined
			// vertices.
			combine[i].transform = boostPads[i].transform.localToWorldMatrix;
			// The shared mesh is already captured above; without its MeshFilter, the pad's
			// renderer has nothing of its own to draw, so only the combined mesh shows.
			Destroy(boostPads[i].GetComponent<MeshFilter>());
		}
		filter.mesh.CombineMeshes(combine);
	}
	//-------------------------------------------------------------------------------------------------
}
