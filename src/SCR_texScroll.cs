/*
 * Scrolls the main texture offset on both axes each frame, keeping each offset between 0 and 1.
 */
using UnityEngine;

public class SCR_texScroll : MonoBehaviour {
	
	public float [] scrollSpeed = new float [2];
	
	private float [] scroll = new float [2];
	
	void Update () {
		for (int c = 0; c < 2; c ++) {
			float step = scrollSpeed[c] * Time.deltaTime;
			// With the step held within one unit, one wrap below is enough.
			step = Mathf.Clamp(step, -1, 1);
			scroll[c] += step;
			if (scroll[c] >= 1) {scroll[c] --;}
			if (scroll[c] < 0) {scroll[c] ++;}
		}
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(scroll[0], scroll[1]));
	}
}
