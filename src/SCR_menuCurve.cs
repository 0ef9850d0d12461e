/*
 * Scrolls a tiled texture along two child quads, "curveLeft" and "curveRight", placed mirror-wise
 * at x = ±25, and fades their tint in or out. Awake sets up texture, scale and x positions. Each
 * Update moves the fade and the scroll value meshZ, then UpdateDisplay pushes offset, tint and
 * position to both quads.
 */
using UnityEngine;

public class SCR_menuCurve : MonoBehaviour {
	//VARIABLES
	Transform[] mesh;
	float meshZ;
	float[] meshOffset;
	float meshSpeed = 0.7f;
	float meshScale = 13f;
	float[] meshX = new float[2];
	
	Vector3 colour = new Vector3(0.055f, 0.129f, 0.345f);
	/// <summary>
	/// Slot 0 is the current fade, 1 the target, 2 the rate per second and 3 a cap; going from 0 to
	/// 1 at rate 5 fades in over 0.2 s, and tint alpha peaks at 1 × 0.75 × 0.5 = 0.375.
	/// </summary>
	float[] alpha = new float[]{0.0f, 1.0f, 5.0f, 0.75f};
	
	//BASIC RUNNING
	void Awake () {
	mesh = new Transform[]{transform.Find("curveLeft"), transform.Find("curveRight")};
	
	Texture tex  = Resources.Load("Textures/Gui/TEX_menuCurve", typeof(Texture)) as Texture;
	int[] dir = new int[]{-1, 1};
	
		float curveX = 25f;
	
	float[] curveScaleZ = new float[]{-25f, 17f};
	for (int i = 0; i < 2; i++) {
		mesh[i].renderer.material.mainTexture = tex;
		mesh[i].renderer.material.SetTextureScale("_MainTex", new Vector2(1f, 20f));
		mesh[i].transform.localScale = new Vector3(curveScaleZ[i], meshScale, 1f);
		
		meshX[i] = curveX * dir[i];
	}
	meshOffset = new float[]{0, meshScale * 0.5f};
	
	UpdateDisplay();
	}
	
	void Update () {
	if (alpha[0] != alpha[1]) {
		alpha[0] = Mathf.MoveTowards(alpha[0], alpha[1], Time.deltaTime * alpha[2]);
	}
	
	float scrollStep = meshSpeed * Time.deltaTime;
	scrollStep = Mathf.Clamp(scrollStep, -meshScale, meshScale);
	
	meshZ += scrollStep;
	// Wrapping keeps meshZ within ±meshScale, so z = offset + meshZ − 13 cycles through one scale
	// length; for example, 12.99 plus a 0.02 step becomes 0.01.
	if (meshZ >= meshScale) {
		meshZ -= meshScale;
	} else if (meshZ <= -meshScale) {
		meshZ += meshScale;
	}
	
	UpdateDisplay();
	}
	
	void UpdateDisplay () {
	for (int i = 0; i < 2; i++) {
		mesh[i].renderer.material.SetTextureOffset("_MainTex", new Vector2(0, meshZ));
		mesh[i].renderer.material.SetColor("_TintColor", new Color(colour.x, colour.y, colour.z, alpha[0] * alpha[3] * 0.5f));
		
		mesh[i].localPosition = new Vector3(meshX[i], 0, meshOffset[i] + meshZ - meshScale);
	}
	}
	
	//PUBLIC
	public void DisplayOn (bool com) {
	for (int i = 0; i < 2; i++) {
		mesh[i].renderer.enabled = com;
	}
	}
	public void Kill () {
	alpha[1] = 0;
	}
}
