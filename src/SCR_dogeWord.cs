/*
 * Shows a word sprite that drifts across the XZ plane, fades in, starts fading out after 2.4 s and
 * destroys itself once fully transparent.
 */
using UnityEngine;

public class SCR_dogeWord : MonoBehaviour
{
	private Vector2 speed;
	private float[] alpha = new float[2] { 0, 1 };
	private float lifeCounter = 2.4f;

	public void StartUp(Texture tex, float scaleX, Vector2 _speed)
	{
		renderer.material.mainTexture = tex;
		float scale = 12;
		speed = _speed;
		transform.localScale = new Vector3(scaleX * scale, 1, scale);
		DisplayAlpha();
	}

	void Update()
	{
		if (lifeCounter > 0)
		{
			lifeCounter = Mathf.MoveTowards(lifeCounter, 0, Time.deltaTime);
			if (lifeCounter == 0)
			{
				alpha[1] = 0;
			}
		}

		if (alpha[0] != alpha[1])
		{
			// Alpha moves 0.4 per second, so it reaches 0.96 at 2.4 s and then takes 2.4 s more to
			// reach 0.
			alpha[0] = Mathf.MoveTowards(alpha[0], alpha[1], Time.deltaTime * 0.4f);
			DisplayAlpha();

			if (alpha[0] == 0 && alpha[1] == 0)
			{
				SCR_main.DestroyObj(gameObject);
			}
		}

		transform.position += new Vector3(speed.x, 0, speed.y) * Time.deltaTime;
	}

	private void DisplayAlpha()
	{
		// The displayed alpha is half of alpha[0], on a mid-grey tint.
		renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha[0] * 0.5f));
	}
}
