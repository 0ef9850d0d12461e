/*
 * Sets up a sky object for one of three track variants chosen by `com`, then keeps it moving.
 * Variant 0 scrolls its texture sideways every frame. Variant 2 swaps through `animTex` on a timer
 * run by a coroutine. Variant 1 stays still. `StartUp` must run first, because it chooses the
 * texture, scale, tiling and fog colour that `Update` and `DisplaySky` then reuse.
 */
using System.Collections;
using UnityEngine;

public class SCR_sky : MonoBehaviour {
	float texOffset = 0;
	float texSpeed = 0;
	public Texture[] animTex;
	float animSpeed = 0;
	int frame = 0;

	public void StartUp (int com, float trackScale) {
		Vector2 texScale = new Vector2(1,1);
		Vector3 fogColor = Vector3.zero;

		if (com == 0) {
			renderer.material.mainTexture = Resources.Load("Textures/Track/00/TEX_00_sky", typeof(Texture)) as Texture;
			transform.localScale = new Vector3(335f,335f,150);
			texSpeed = 0.00008f;
			texScale = new Vector2(4,1);
			fogColor = new Vector3(0.208f,0.604f,1);
		}

		if (com == 1) {
			renderer.material.mainTexture = Resources.Load("Textures/Track/01/TEX_01_sky", typeof(Texture)) as Texture;
			transform.localScale = new Vector3(335f,335f,225);
			texScale = new Vector2(6,1);
			fogColor = new Vector3(0.227f,0.416f,0.69f);
		}

		if (com == 2) {
			transform.localScale = new Vector3(350f,350f,350);
			animSpeed = 0.1f;
			texScale = new Vector2(2,2);
			fogColor = new Vector3(0.0431f,0.255f,0.467f);
			renderer.material.mainTexture = animTex[0];
			StartCoroutine("UpdateAnim");
		}

		// Scaling by `trackScale` comes after the per-variant size, so every variant grows in
		// proportion.
		transform.localScale *= trackScale;
		renderer.material.SetTextureScale("_MainTex", texScale);
		RenderSettings.fogColor = new Color(fogColor.x, fogColor.y, fogColor.z, 1);
		DisplaySky();

	}

	void Update () {
		// Scrolling stops while time is scaled to zero. The offset wraps into the 0 to 1 range so
		// it never grows without bound.
		if (texSpeed != 0 && Time.timeScale > 0) {
			float amount = texSpeed * Time.deltaTime;
			amount = Mathf.Clamp(amount, -1, 1);
			texOffset += amount;
			if (texOffset >= 1) {
				texOffset--;
			} else if (texOffset < 0) {
				texOffset++;
			}
			DisplaySky();
		}
	}

	IEnumerator UpdateAnim () {
		while (true) {
			frame++;
			// Wraps back to the first texture after the last one, so the frames loop forever.
			if (frame == animTex.Length) {
				frame = 0;
			}

			renderer.material.mainTexture = animTex[frame];
			yield return new WaitForSeconds (animSpeed);
		}
	}

	void DisplaySky () {
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (texOffset,0));
	}

}
