/*
 * Tips an object over and back up through a chain of coroutines: StartFall launches Falling, which
 * starts FallWait on reaching the fallen angle, and FallWait starts Rising after 0.6 seconds.
 * fallReady stays false from StartFall until Rising ends, so a second cycle can't overlap.
 * fallFrame is set to 5 at impact, and Update counts it down once per frame.
 */
using UnityEngine;
using System.Collections;

public class SCR_waffleCollider : MonoBehaviour
{

	///////////////////////////////////////////
	//Variables Hierarchy
	///////////////////////////////////////////
	
	SCR_sound fallSound;
	bool fallReady = true;
	
	float angle;
	float angleStanding = 270;
	float angleFallen = 360;
	
	float fallSpeed;
	float fallSpeedMax = 450;
	float fallAcc = 400;
	
	float riseSpeed = 42;
	
	public int fallFrame;
	
	///////////////////////////////////////////
	//Setup Hierarchy
	///////////////////////////////////////////
	
	void Awake()
	{
		fallSound = transform.Find("fallSound").GetComponent<SCR_sound>();
		angle = angleStanding;
	}
	
	///////////////////////////////////////////
	//Update Hierarchy
	///////////////////////////////////////////
	
	void Update()
	{
		if(fallFrame > 0){fallFrame --;}
	}
	
	///////////////////////////////////////////
	//Environment Hierarchy
	///////////////////////////////////////////
	
	public void StartFall()
	{
		if(fallReady)
		{
			fallSpeed = 0;
			fallReady = false;
			StartCoroutine("Falling");
		}
	}
	
	IEnumerator Falling()
	{
		while(true)
		{
			// Speed ramps up by 400 per second toward 450 degrees per second while the x angle
			// moves from 270 to 360. MoveTowards lands exactly on its target, so the equality test
			// below is reached.
			fallSpeed = Mathf.MoveTowards(fallSpeed, fallSpeedMax, (Time.deltaTime * fallAcc));
			angle = Mathf.MoveTowards(angle, angleFallen, (Time.deltaTime * fallSpeed));
			
			transform.localEulerAngles = new Vector3(angle, 0, 0);
			
			if(angle == angleFallen)
			{
				fallSound.Play(0);
				fallFrame = 5;
				StopCoroutine("Falling");
				StartCoroutine("FallWait");
			}
			
			yield return null;
		}
	}
	
	IEnumerator FallWait()
	{
		yield return new WaitForSeconds(0.6f);
		StartCoroutine("Rising");
	}
	
	IEnumerator Rising()
	{
		while(true)
		{
			// Rises at a constant 42 degrees per second, so the 90-degree return takes about 2.14
			// seconds.
			angle = Mathf.MoveTowards(angle, angleStanding, (Time.deltaTime * riseSpeed));
			
			transform.localEulerAngles = new Vector3(angle, 0, 0);
			
			if(angle == angleStanding)
			{
				StopCoroutine("Rising");
				fallReady = true;	
			}
			
			yield return null;
		}
	}
	
}
