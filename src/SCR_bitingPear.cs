/*
 * Plays a pear model's idle animation and, after a random wait of 3.75 to 5.75 s, cross-fades to a
 * yawn. The yawn ends only when YawnFinished is called, which returns to idle and draws a new
 * wait. Until then Update does nothing, because action stays 1.
 */
using UnityEngine;

public class SCR_bitingPear : MonoBehaviour 
{
	
	//-------------------------------------------------------------------------------------------------
	//Variables
	
	int action;
	/// <summary>
	/// Index 0 is the time spent idle and index 1 is the randomly drawn limit.
	/// </summary>
	float[] actionCounter = new float[2];
	//-------------------------------------------------------------------------------------------------
	
	
	//-------------------------------------------------------------------------------------------------
	//Setup
	
	/*texture and first animation*/
	void Awake()
	{
		transform.Find("MESH_bitingPear").renderer.material.mainTexture = Resources.Load("Textures/Track/TEX_bitingPear", typeof(Texture)) as Texture;
		SetActionLimit();
		animation.Play("bitingPear_idle");
	}
	//-------------------------------------------------------------------------------------------------
	
	
	//-------------------------------------------------------------------------------------------------
	//Updates
	
	/*wait, then yawn*/
	void Update()
	{
		if(action == 0)
		{
			actionCounter[0] += Time.deltaTime;
			if(actionCounter[0] >= actionCounter[1])
			{
				action = 1;
				// Rewinding first makes each yawn start from its first frame instead of resuming
				// where the last one stopped.
				animation.Rewind("bitingPear_yawn");
				animation.CrossFade("bitingPear_yawn", 0.2f);
			}
		}
	}
	
	/*yawn done, back to idle*/
	public void YawnFinished()
	{
		animation.CrossFade("bitingPear_idle", 0.3f);
		SetActionLimit();
		action = 0;
	}
	
	/*reset wait time*/
	void SetActionLimit()
	{
		actionCounter[0] = 0;
		// Called both from Awake and after each yawn, so every idle spell gets a new length.
		actionCounter[1] = Random.Range(3.75f, 5.75f);
	}
	//-------------------------------------------------------------------------------------------------
}
