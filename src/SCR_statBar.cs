/*
 * Draws a stat bar as a dark holder texture with a coloured child "bar" texture whose width shows
 * current over max. StartUp must run first, since it finds the bar and sets the sizes that Update
 * and SetScale use. SetBarScale sets the target fill and colour, and Update eases the shown width
 * toward that target and fades alpha toward its target. Kill sets the alpha target to zero, and
 * the object destroys itself once the fade-out ends.
 */
using UnityEngine;

public class SCR_statBar : MonoBehaviour {
	private Transform bar;
	private float [] scaleDefault;
	private Vector2 pos;
	private Vector2 anchor;
	public float [] scaleBase = new float [2];
	public Color [] colourArray;
	private Vector3 colour;
	private float [] alpha = new float [] {0,1};
	public float zDefault;
	private Vector3 holderColour = new Vector3 (0.074f, 0.11f, 0.208f);
	private float [] scale = new float [2];
	private SCR_text text;
	private SCR_text statBonusText;
	private float [] changeSpeed = new float [] {1,3};

	/// <summary>
	/// Only widthPreset 0, 1 or 2 sets the width; any other value keeps the width set in the
	/// inspector.
	/// </summary>
	public void StartUp (string str, Vector2 _pos, Vector2 _anchor, int widthPreset) {
		bar = transform.Find ("bar");

		if (widthPreset == 0) {scaleBase[0] = 550;}
		if (widthPreset == 1) {scaleBase[0] = 450;}
		if (widthPreset == 2) {scaleBase[0] = 413;}

		pos = _pos;
		anchor = _anchor;		

		if (str != null) {
			Vector2 tempPos = new Vector2 (0.025f, 0);
			text = SCR_gui.CreateText(str, pos + tempPos, anchor, "white", "left", 0, 15);
		}

		SetScale ();
	}

	public void SetBarScale (int current, int max) {
		// A fill of 5/12 = 0.42 picks colour 1: below 0.33 gives 0, from 0.66 gives 2, and only a
		// full bar gives 3, so colourArray needs four entries.
		float fill = (float)current / max;

		int colourIndex = 0;
		if (fill >= 0.33f) {colourIndex = 1;
			if (fill >= 0.66f) {colourIndex = 2;
				if (current == max) {colourIndex = 3;}}}
		colour.x = colourArray [colourIndex].r; colour.y = colourArray [colourIndex].g; colour.z = colourArray [colourIndex].b;

		scale [1] = fill;

		DisplayAlpha();
	}

	void Update () {
		// The width moves a share of the remaining gap each frame, so it slows as it nears the
		// target.
		scale [0] = Mathf.Lerp(scale[0], scale[1], SCR_main.counterMult * changeSpeed[1]);
		DisplayScale (1);

		if (alpha [0] != alpha [1]) {
			UpdateAlpha();
		}
	}

	public void SetScale () {
		scaleDefault = new float [] {scaleBase[0] * SCR_gui.resMult, scaleBase[1] * SCR_gui.resMult};

		// Only the x offset is scaled for aspect ratio.
		transform.position = new Vector3 (anchor.x + pos.x * SCR_gui.aspectShrink, anchor.y + pos.y, zDefault);
		bar.transform.position = new Vector3 (transform.position.x, transform.position.y, zDefault * 2 + 0.25f);

		DisplayScale (0);
		DisplayScale (1);
	}

	void DisplayScale (int com) {
		// The y inset of minus half the height centres the texture vertically, and x starts at 0
		// so the bar grows rightward.
		if (com == 0) {guiTexture.pixelInset = new Rect (0, scaleDefault [1] * -0.5f, scaleDefault [0],	scaleDefault [1]);}
		if (com == 1) {bar.guiTexture.pixelInset = new Rect (0, scaleDefault [1] * -0.5f, scaleDefault [0] * scale [0], scaleDefault [1]);}
	}

	private void UpdateAlpha () {
		alpha [0] = Mathf.MoveTowards(alpha[0], alpha[1], changeSpeed[0] * SCR_main.counterMult);
		DisplayAlpha();
		// This can only happen after Kill, because the alpha target starts at 1.
		if (alpha[0] == 0 && alpha[1] == 0) {SCR_main.DestroyObj(gameObject);}
	}

	void DisplayAlpha () {
		guiTexture.color = new Color (holderColour.x, holderColour.y, holderColour.z, alpha[0] * 0.4f);
		bar.guiTexture.color = new Color (colour.x, colour.y, colour.z, alpha[0] * 0.5f);
	}

	public void SetStatBonus (int statBonus) {
		if (statBonusText != null) {statBonusText.Kill();}

		if (statBonus != 0) {
			string textColour = "blue";
			string str = string.Empty;
			// A bonus of 3 shows "+3" in blue; -2 shows "-2" in red, since ToString supplies the
			// minus sign.
			if (statBonus < 0) {textColour = "red";} else {str += "+";}
			str += statBonus.ToString();

			Vector2 tempPos = new Vector2 (-0.03f, 0);
			statBonusText = SCR_gui.CreateText(str, pos + tempPos, anchor, textColour, "right", 1, 15);
		}
	}

	public void Kill () {
		alpha [1] = 0;
		if (text != null) {text.Kill();}
		if (statBonusText != null) {statBonusText.Kill();}	
	}
}
