/*
 * Overlay quad that follows an SCR_icon. UpdatePos offsets it by iconOffset times the icon's
 * current scale and lifts it 0.5 in y. DisplayAlpha tints it, taking the passed colour only when
 * changeColour is set; otherwise it keeps its grey.
 */
using UnityEngine;

public class SCR_optionIcon : MonoBehaviour {
	//VARIABLES
	public Texture tex;
	
	public bool changeColour;
	
	public float[] scaleBase = new float[2];
	
	public float[] iconOffset = new float[2];
	
	Color colour = new Color(0.5f, 0.5f, 0.5f, 0);
	
	//START UP//
	void Awake () {
	renderer.material.mainTexture = tex;
	}
	
	//PUBLIC//
	//POSITION//
	public void UpdatePos (SCR_icon icon) {
	// Offsets grow with the icon, so the overlay keeps its relative place as the icon scales.
	float iconScale = icon.scale[0] * icon.scaleMult;
	
	Vector3 pos;
	pos = icon.transform.position;
	
	transform.position = new Vector3(pos.x + iconOffset[0] * iconScale, pos.y + 0.5f, pos.z + iconOffset[1] * iconScale);
	}
	
	//DISPLAY
	public void DisplayScale (float scale) {
	transform.localScale = new Vector3 (scaleBase[0] * scale, 1f, scaleBase[1] * scale);
	}
	public void DisplayAlpha (Color _colour, float alpha) {
	if (changeColour) {	
		colour = _colour;
	}
	
	renderer.material.SetColor("_TintColor", new Color(colour.r, colour.g, colour.b, alpha));
	}
}
