/*
 * Turns the first touch into swipe calls on the SCR_input attached to the same object. The start
 * position is stored when the touch begins. When it ends, vertical and horizontal travel are each
 * tested against their own threshold.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	///////////////////////////////////////////
	//Variables Hierarchy
	///////////////////////////////////////////
	
	SCR_input input;
	
	public float minSwipeDistY;
	public float minSwipeDistX;
	
	private Vector2 startPos;

	///////////////////////////////////////////
	//Setup Hierarchy
	///////////////////////////////////////////
	
	void Awake()
	{
		input = GetComponent<SCR_input>();	
	}
	
	///////////////////////////////////////////
	//Hardware Hierarchy
	///////////////////////////////////////////
	
	// used for playtest - supplies input like on a phone touch
	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position; 
				break;
			case TouchPhase.Ended:
				// Travel must strictly exceed the threshold. Both axes are checked, so a diagonal
				// swipe can send a vertical call and then a horizontal one. For example, start
				// (100, 200) and end (180, 500) with both thresholds at 50 sends (0, 1) and then
				// (1, 0).
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if(swipeDistVertical > minSwipeDistY)
				{
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if(swipeValue > 0)//up swipe
					{
						input.SwipeInput(0, 1);
					}
					else if(swipeValue < 0)//down swipe
					{
						input.SwipeInput(0, -1);
					}
				}
				
				float swipeDistX = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if(swipeDistX > minSwipeDistX)
				{
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if(swipeValue > 0)//right swipe
					{
						input.SwipeInput(1, 0);
					}
					else if(swipeValue < 0)//left swipe
					{
						input.SwipeInput(-1, 0);
					}
				}
				break;
			}
		}
	}
	
}
