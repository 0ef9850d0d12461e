/*
 * Particle lifecycle run by a state value: 0 means no timer, 1 counts up to lifeSpan and then
 * calls Kill, and 2 is draining. Kill stops emission and resets the timer to the emitter's
 * maxEnergy + 0.2, so live particles can finish before destruction. An optional target is followed
 * in FixedUpdate.
 */
using UnityEngine;

public class SCR_particle : MonoBehaviour {
	//VARIABLES
	int state;
	float stateCounter;
	
	public float lifeSpan;
	
	Transform target;
	
	//STARTUP//
	void Awake () {
	// A lifeSpan of 0 or less leaves state 0 until Kill is called.
	if (lifeSpan > 0) {
		state = 1;
	}
	}
	
	//RUNNING//
	void Update () {
	if (state > 0) {
		stateCounter += Time.deltaTime;
		if (stateCounter >= lifeSpan) {
			if (state == 1) {
				Kill();
			} else {
				SCR_main.DestroyObj(gameObject);
			}
		}
	}
	}
	
	void FixedUpdate () {
	if (target != null) {
		UpdateTargetPos();
	}
	}
	
	//FUNCTION
	void UpdateTargetPos () {
	transform.position = target.transform.position;
	}
	
	//PUBLIC
	public void SetTarget (Transform _target) {
	target = _target;
	UpdateTargetPos();
	}
	public void Kill () {
	// The guard makes repeated Kill calls do nothing once draining.
	if (state < 2) {
		state = 2;
		stateCounter = 0;
		
		ParticleEmitter em;
		em = GetComponent<ParticleEmitter>();
		em.emit = false;
		
		lifeSpan = em.maxEnergy + 0.2f;
	}
	}
}
