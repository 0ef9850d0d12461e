using UnityEngine;

public class SCR_texScroll : MonoBehaviour {
	
	public float [] scrollSpeed = new float [2];
	
	private float [] scroll = new float [2];
	
	void Update () {
		for (int c = 0; c < 2; c ++) {
			float tempScroll = scrollSpeed[c] * Time.deltaTime;
			// Capping each step at one tile means a single wrap keeps the offset in [0, 1).
			tempScroll = Mathf.Clamp(tempScroll, -1, 1);
			scroll[c] += tempScroll;
			if (scroll[c] >= 1) {scroll[c] --;}
			if (scroll[c] < 0) {scroll[c] ++;}
		}
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(scroll[0], scroll[1]));
	}
}
