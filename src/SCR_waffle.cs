/*
 * Scales the waffle object uniformly to 29 on wake and caches the collider script on its child
 * named waffle, so ActivateWaffle can pass fall requests to it; requests made during a running
 * cycle are ignored there.
 */
using UnityEngine;

public class SCR_waffle : MonoBehaviour
{

	///////////////////////////////////////////
	//Variables Hierarchy
	///////////////////////////////////////////
	
	SCR_waffleCollider waffle;
	
	///////////////////////////////////////////
	//Setup Hierarchy
	///////////////////////////////////////////
	
	void Awake()
	{
		float size = 29;	// 1600 / 55
		transform.localScale = new Vector3(size, size, size);
		waffle = transform.Find("waffle").GetComponent<SCR_waffleCollider>();
	}

	///////////////////////////////////////////
	//Environment Hierarchy
	///////////////////////////////////////////	
	
	public void ActivateWaffle()
	{
		waffle.StartFall();
	}
	
}
