/*
 * Animates an arrow sign by cycling its main texture offset through four frames, one every 0.3
 * seconds. StartUp builds the frame table and shows the first frame. It must be called before
 * Update runs, since Update reads offset.
 */
using UnityEngine;

public class SCR_arrowPost : MonoBehaviour 
{
	
	//-------------------------------------------------------------------------------------------------
	//Variables
	
	private float counter;
	private float counterLimit = 0.3f;
	private int state;
	private Vector2[] offset;
	//-------------------------------------------------------------------------------------------------
	
	
	//-------------------------------------------------------------------------------------------------
	//Setup

	//public
	public void StartUp()
	{
		// The V offset steps 0, 0.75, 0.5, 0.25, so the texture strip moves in quarter steps and
		// wraps back to the start.
		offset = new Vector2[] 
		{
			new Vector2(0,0.0f), 	new Vector2(0, 0.75f),
			new Vector2(0,0.5f), 	new Vector2(0, 0.25f)
		};
		
		DisplayArrow();
	}

	//-------------------------------------------------------------------------------------------------

	
	
	//-------------------------------------------------------------------------------------------------
	//Updates
	
	private void Update () 
	{
		float dt = Time.deltaTime;
		// Clamping dt to one period means a long hitch advances at most one frame; for example, a
		// 1 s frame counts as 0.3 s.
		if(dt > counterLimit) dt = counterLimit;
		counter += dt;
		
		if(counter >= counterLimit)
		{
			state++;
			
			if(state == offset.Length)
			{
				state = 0;	
			}
			
			// Subtracting keeps the leftover time instead of dropping it; for example, a counter
			// of 0.35 becomes 0.05.
			counter -= counterLimit;
			DisplayArrow();
		}
	}
	//-------------------------------------------------------------------------------------------------
	
	
	//-------------------------------------------------------------------------------------------------
	//arrow position 

	//private
	private void DisplayArrow()
	{
		renderer.material.SetTextureOffset("_MainTex",offset[state]);
	}
	//-------------------------------------------------------------------------------------------------
}
