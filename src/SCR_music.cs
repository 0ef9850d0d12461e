/*
 * Music player that survives scene loads. Its AudioSource volume is the fade level × pause duck ×
 * volMult. Update eases both factors toward their targets in steps scaled by SCR_main.counterMult,
 * and destroys the object once the fade reaches zero.
 */
using UnityEngine;

public class SCR_music : MonoBehaviour {
	//VARIABLES
	float volSpeed;
	
	public float volMult = 1f;
	
	float[] vol = new float[]{1f, 1f};
	float[] pauseMult = new float[]{1, 1, 0.4f};
	
	//START UP
	void Awake () {
	DontDestroyOnLoad(transform.gameObject);
	
	Play();
	}
	
	//RUNNING
	void Update () {
	if (pauseMult[0] != pauseMult[1]) {
		pauseMult[0] = Mathf.MoveTowards(pauseMult[0], pauseMult[1], SCR_main.counterMult * pauseMult[2]);
		UpdateVolume();
	}
	if (vol[0] != vol[1]) {
		vol[0] = Mathf.MoveTowards(vol[0], vol[1], SCR_main.counterMult * volSpeed);
		UpdateVolume();
		
		// Volume starts at 1 with target 1, so only a FadeOut target of 0 can lead here.
		if (vol[0] == 0 && vol[1] == 0) {
			SCR_main.DestroyObj(gameObject);
		}
	}
	}
	
	//FUNCTION//
	void UpdateVolume () {
	audio.volume = vol[0] * pauseMult[0] * volMult;
	}
	
	//PUBLIC//
	public void FadeOut (int fadeSpeed) {
	// fadeSpeed picks a step of 0.5, 0.25 or 0.1; values outside 0–2 throw
	// IndexOutOfRangeException.
	float[] speed = new float[]{0.5f, 0.25f, 0.1f};
	volSpeed = speed[fadeSpeed];
	vol[1] = 0;
	}
	public void Paused (bool com) {
	if (com) {
		pauseMult[1] = 0.55f;
	} else {
		pauseMult[1] = 1f;
	}
	}
	public void Play () {
	if (SCR_soundControl.musOn == 1) {
		UpdateVolume();
		audio.Play();
	}
	}
}
