/*
 * Computer driver for a vehicle. StartUp finds the stage, sets speed limits by difficulty and
 * creates two helper objects, nav and vDir. Each physics step under control state 2 works in three
 * parts. For steering, it aims nav at a node beyond a lookahead point and turns vDir toward it at
 * a handling-limited rate. For speed, it scales the vehicle by its gap to the leading player. For
 * items, it fires when a rival lies within the item's range and angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_opponent : MonoBehaviour {
	//VARIABLES
	GameObject vDir;
	
	SCR_stage stage;
	
	SCR_vehicle vehicle;
	
	GameObject nav;
	SCR_pathfinder pathfinder;
	
	int input;
	
	float rubberBandMult;
	
		bool rubberBandOn = true;
		
		/// <summary>
		/// The [min, max] speed multiplier for rubber banding; StartUp replaces it according to
		/// difficulty.
		/// </summary>
		float[] rubberBandLimit = new float[]{0.75f, 1.1f};
		float rubberBandRange = 1250f;
		
		/// <summary>
		/// These tables are indexed by item type; at index 2, maxRange is 0, so dist &lt; 0 never
		/// holds and no target is ever chosen.
		/// </summary>
		float[] maxAngle = new float[]{20f, 11, 0, 20f};
		float[] maxRange = new float[]{75f, 60, 0, 55f};
		float[] minRange = new float[]{0f, 0f, 0f, 15f};
		
		/// <summary>
		/// A 1 allows firing ahead or behind respectively.
		/// </summary>
		int[] fireForward = new int[]{0, 1, 0, 1};
		int[] fireBackward = new int[]{1, 1, 0, 0};
		
		/// <summary>
		/// Seconds left before another item may be used; set to 0.85 after each use.
		/// </summary>
		float useItemCD = 0;
	
	/// <summary>
	/// Rolling window of the last 20 turn signs (−1, 0, 1); their mean is the smoothed steering
	/// input.
	/// </summary>
	List<float> turnList;
	
	//START UP
	public void StartUp (int id) {
	//MAIN//
	stage = GameObject.FindWithTag("GameController").GetComponent<SCR_stage>();
	
	////	DIFFICULTY	////
	   if (SCR_main.difficulty == SCR_main.DIFFICULTY_EASY) {
	     rubberBandLimit = new float[]{0.55f, 1.0f};
		} else if (SCR_main.difficulty == SCR_main.DIFFICULTY_NORMAL) {
		 rubberBandLimit = new float[]{0.65f, 1.05f};
		} else if (SCR_main.difficulty == SCR_main.DIFFICULTY_HARD) {
		 rubberBandLimit = new float[]{0.75f, 1.1f};
		} else if (SCR_main.difficulty == SCR_main.DIFFICULTY_FIRSTPLAY) {
		 rubberBandLimit = new float[]{0.45f, 0.87f};
		}
	////-----------////
	
	rubberBandMult = 1f / rubberBandRange;
	
	//PATHFINDER//
	pathfinder = GetComponent<SCR_pathfinder>();
	
	vehicle = GetComponent<SCR_vehicle>();
	vehicle.StartUpOpponent();
	
	//NAVIGATION//
	Transform navHolder = GameObject.Find("navHolder").transform;
	
	vDir = new GameObject(id.ToString() + " AI dir");
	nav = new GameObject(id.ToString() + " AI nav");
	
	vDir.transform.parent = navHolder.transform;
	nav.transform.parent = navHolder.transform;
	
	
	turnList = new List<float>();
	// Twenty zeros fix the window length from the first step; RemoveAt(0) followed by Add keeps
	// the count at 20.
	for (int i = 0; i < 20; i++) {
		turnList.Add(0f);
	}
	
	
	// Needs nav and pathfinder in place; this sets a position before the first physics step.
	UpdateNavPos();
	}
	
	//GO
	public void Go () {
	// On Normal and Hard, boost at the start with a 40 % or 80 % chance; Random.Range with int
	// bounds gives 0–99.
	if (SCR_main.difficulty == SCR_main.DIFFICULTY_NORMAL || SCR_main.difficulty == SCR_main.DIFFICULTY_HARD) {
		int boostChance = 40;
	    if (SCR_main.difficulty == SCR_main.DIFFICULTY_HARD) {
			boostChance = 80;
		}
	    int rand = Random.Range(0, 100);
		if (rand < boostChance) {
	    	vehicle.BoostStart(2);
		}
	}
	}
	
	//UPDATE//
	void FixedUpdate () {
		if (useItemCD > 0) {
			useItemCD = Mathf.MoveTowards(useItemCD, 0, Time.deltaTime);
		}
		
	if (vehicle.controlOn == 2) {
		input = 1;
		
		UpdateMovement();
		
		if (rubberBandOn) {
	    	UpdateRubberBanding();
		}
		
		// itemType below 0 means no item is held; poptarts are used at once, and other listed
		// items wait for a target.
		if (useItemCD == 0 && vehicle.itemHandler.itemType >= 0) {
			if (vehicle.itemHandler.itemType == SCR_itemHandler.ITEM_FROG || vehicle.itemHandler.itemType == SCR_itemHandler.ITEM_LOL || vehicle.itemHandler.itemType == SCR_itemHandler.ITEM_NOOBTUBE) {
				TargetSearch();
			} else if (vehicle.itemHandler.itemType == SCR_itemHandler.ITEM_POPTART) {
				vehicle.itemHandler.UseItem(false);
			}
		}
	}
	
	// Sent every step; outside control state 2, input keeps its last value.
	vehicle.InputSpeed(input);
	}
	
	//MOVEMENT//
	void UpdateMovement () {
	if (input == 1) {
		UpdateNavPos();
		
		Transform path;
		// navPath was just set by GetFuturePath inside UpdateNavPos.
		path = SCR_stage.path[pathfinder.navPath];
		
		nav.transform.LookAt(new Vector3(path.transform.position.x, 0, path.transform.position.z));
		
		Quaternion qTarget;
		qTarget = Quaternion.LookRotation(nav.transform.forward, Vector3.up);
		
		Vector3[] heading = new Vector3[]{vDir.transform.forward, Vector3.zero};
		
		
		// RotateTowards works in degrees, so vDir turns at most handlingFinal × 1.5 degrees per
		// second.
		vDir.transform.rotation = Quaternion.RotateTowards(vDir.transform.rotation, qTarget, Time.deltaTime * vehicle.handlingFinal * 1.5f);
		
		heading[1] = vDir.transform.forward;
		
		// Yaw before and after the turn comes from Atan2(x, z) in degrees (57.29578 = 180/π);
		// DeltaAngle gives a signed change within ±180, and only its sign is kept.
		float[] yaw = new float[]{Mathf.Atan2(heading[0].x, heading[0].z) * 57.29578f, Mathf.Atan2(heading[1].x, heading[1].z) * 57.29578f};
		float angle = Mathf.DeltaAngle(yaw[0], yaw[1]);
		
		float angleDir = 0;
		if (angle > 0) {
			angleDir = 1;
		} else if (angle < 0) {
			angleDir = -1;
		}
		
		
		turnList.RemoveAt(0);
		turnList.Add(angleDir);
		
		float angleDirTotal = 0;
		for (int i = 0; i < turnList.Count; i++) {
			angleDirTotal += turnList[i];
		}
		// For example, 12 entries of +1 and 3 of −1 give (12 − 3) / 20 = 0.45.
		angleDirTotal /= turnList.Count;
		
		vehicle.turnDir[1] = angleDirTotal;
		vehicle.SetRot(vDir.transform.localEulerAngles.y);
	}
	}
	
	/// <summary>
	/// Turning input is cleared while airborne.
	/// </summary>
	public void SetGrounded (bool com) {
	if (!com) {
		vehicle.turnDir[1] = 0;
	}
	}
	
	void UpdateNavPos () {
	//Position
	nav.transform.position = transform.position;
	// Lookahead is 0.825 × velMag − 30 × driftTotal[0]; for example, velMag 40 with no drift looks
	// 33 units ahead, and negative results become 0 in GetFuturePath.
	Vector3 pos = pathfinder.GetFuturePath(0.825f * vehicle.velMag - vehicle.driftTotal[0] * 30);
	nav.transform.position = pos;
	}
	
	//ITEM//
	void TargetSearch () {
	int i;
	
	// Matching by id skips this opponent's own vehicle.
	int id = vehicle.id;
	int type = vehicle.itemHandler.itemType;
	
	int target = -1;
	float targetDist = Mathf.Infinity;
	
	i = 0;
	while (i < stage.vehicle.Length) {
		if (stage.vehicle[i].id != id) {
			Transform tgt;
			tgt = stage.vehicle[i].transform;
		
			// Distance is measured in the XZ plane, ignoring height.
			float dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(tgt.transform.position.x, tgt.transform.position.z));
										
			// Picks the nearest rival with minRange ≤ dist < maxRange.
			if (dist >= minRange[type] && dist < maxRange[type]) {
				if (dist < targetDist) {
					target = i;
					targetDist = dist;
				}
			}
		}
		i += 1;
	}
	
	if (target >= 0) {
		Transform tgt;
		tgt = stage.vehicle[target].transform;
		
		float angle;
		// The angle is unsigned, 0–180; if both directions qualify, the backward check runs last
		// and fireDir ends at −1.
		angle = Vector3.Angle(tgt.transform.position - transform.position, transform.forward);
		
		bool use = false;
		if (fireForward[type] == 1) {
			if (angle <= maxAngle[type]) {
				use = true;
				
				vehicle.character.fireDir = 1;
			}
		}
		if (fireBackward[type] == 1) {
			if (angle >= (180 - maxAngle[type])) {
				use = true;
				
				vehicle.character.fireDir = -1;
			}
		}
		
		if (use) {
			vehicle.itemHandler.UseItem(false);
			useItemCD = 0.85f;
		}
	}
	}
	
	//SPECIAL//
	void UpdateRubberBanding () {
	// At or below −5000 the multiplier is left at 1.
	if (stage.highestPlayerProgress > -5000) {
		float rubberDif = stage.highestPlayerProgress - pathfinder.progress;
		
		// Example: a player 500 ahead gives 500/1250 + 1 = 1.4, clamped to 1.1 on Hard; 500 behind
		// gives 0.6, raised to 0.75.
		rubberDif = rubberDif * rubberBandMult + 1;
		
		rubberDif = Mathf.Clamp(rubberDif, rubberBandLimit[0], rubberBandLimit[1]);
		
		vehicle.UpdateRubberBanding(rubberDif);
	} else {
		vehicle.UpdateRubberBanding(1);
	}
	}
	
	//PUBLIC//
	public void RaceFinish () {
	// After the finish, banding stops and speed returns to its normal scale.
	rubberBandOn = false;
	
	vehicle.UpdateRubberBanding(1);
	}
}
