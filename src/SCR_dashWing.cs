/*
 * Gives a vehicle a timed speed boost from an accessory. While the boost runs, the vehicle's third
 * speed multiplier is 0.2 and the accessory texture scrolls. When the countdown hits zero, the
 * multiplier drops to 0, the texture switches to tex[1] and scrolling stops.
 */
using System.Collections;
using UnityEngine;

public class SCR_dashWing : MonoBehaviour
{
	private bool timerOn;
	private float texOffset;
	private float counter;
	private SCR_accessory accessory;
	private SCR_vehicle vehicle;

	public void StartUp(SCR_accessory _accessory, SCR_vehicle _vehicle, int level)
	{
		accessory = _accessory;
		vehicle = _vehicle;
		// Level 0, 1 or 2 selects 22, 30 or 38 seconds of boost.
		float[] boostTime = new float[3] { 22, 30, 38 };
		counter = boostTime[level];
		vehicle.dashWing = this;
		SetDashSpeed(true);
	}

	public void TimerOn(bool com)
	{
		// Once the counter reaches 0, calls change nothing, so the boost cannot resume.
		if (counter > 0)
		{
			timerOn = com;
		}
	}

	void Update()
	{
		if (timerOn)
		{
			counter = Mathf.MoveTowards(counter, 0, Time.deltaTime);

			if (counter == 0)
			{
				SetDashSpeed(false);
			}
		}
	}

	IEnumerator TexScroll()
	{
		while (true)
		{
			// Scrolls 1.35 per second, with each frame's step capped at 1, and wraps the offset
			// into 0 to 1.
			float texInterval = Time.deltaTime * 1.35f;
			texInterval = Mathf.Clamp(texInterval, 0.0f, 1.0f);
			texOffset += texInterval;
			if (texOffset >= 1.0f)
			{
				texOffset--;
			}
			DisplayTex();
			yield return null;
		}
	}

	private void SetDashSpeed(bool com)
	{
		if (com)
		{
			StartCoroutine("TexScroll");
			vehicle.driveSpeedMult[2] = 0.2f;
		}
		else
		{
			accessory.mesh.material.mainTexture = accessory.tex[1];
			vehicle.driveSpeedMult[2] = 0.0f;
			StopCoroutine("TexScroll");
			texOffset = 0.0f;
			DisplayTex();
		}
	}

	private void DisplayTex()
	{
		accessory.mesh.material.SetTextureOffset("_MainTex", new Vector2(0.0f, texOffset));
	}
}
