/*
 * Fades a trail's tint alpha and moves its length in seconds toward target values each frame. Kill
 * starts a fade-out, and trailFinished turns true once alpha reaches zero.
 */
using UnityEngine;

public class SCR_trail : MonoBehaviour {

	TrailRenderer trail;
	public Color colour;
	private float [] alpha = new float [] {0,1};
	public float alphaMult = 1;
	public float [] alphaSpeed = new float [2];

	public float [] time = new float [2];
	public float timeSpeed;

	[HideInInspector]
	public bool trailFinished;

	void Awake () {
		trail = GetComponent<TrailRenderer>();

		DisplayColour();
		DisplayTrail();
	}

	void Update () {
		if (alpha [0] != alpha [1]) {
			UpdateAlpha();
		}

		if (time [0] != time [1]) {
			UpdateTime();
		}
	}

	private void UpdateAlpha () {
		int speedIndex = 0;
		// Fading out uses the second speed and fading in uses the first.
		if (alpha [1] == 0) {speedIndex = 1;}
		alpha [0] = Mathf.MoveTowards(alpha[0], alpha[1], alphaSpeed[speedIndex] * Time.deltaTime);
		DisplayColour();
		if (alpha[0] == 0 && alpha[1] == 0) {
			trailFinished = true;
		}
	}

	private void UpdateTime () {
		time [0] = Mathf.MoveTowards(time[0], time[1], timeSpeed * Time.deltaTime);
		DisplayTrail();
	}

	void DisplayColour () {
		// Full alpha is shown at half of alphaMult.
		trail.renderer.material.SetColor ("_TintColor", new Color (colour.r, colour.g, colour.b, alpha[0] * alphaMult * 0.5f));
	}

	void DisplayTrail () {
		trail.time = time [0];
	}

	public void Kill () {
		alpha[1] = 0;
	}
}
