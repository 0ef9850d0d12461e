using UnityEngine;

/// <summary>
/// A GUI text, placed like SCR_icon (the same pos and anchor units) and shown through the prefab's
/// text mesh with the font, material and scale SCR_gui loads for its style. It fades and scales
/// toward target values each frame, and removes itself once killed and faded out.
/// </summary>
public class SCR_text : MonoBehaviour {
	
	[HideInInspector] public int id;
	
	public float zDefault;
	
	private TextMesh textMesh;
	private string str = string.Empty;
	private Vector2 pos;
	private Vector2 anchor;
	private int fontStyle;
	private Vector3 colour;
	
	private float[] scale = new float[]{1, 1};
	private float[] scaleSpeed = new float[]{4, 4};
	private float scaleDeath = 1;
	private float scaleMult = 1;
	
	private float[] alpha = new float[]{0, 1};
	private float alphaSpeed = 2;
	
	private bool target;
	private bool glower;
	private float glowCounter;
	private float lifeSpan;
	private bool fading;
	private int characterLimit;
	
	void Awake () {
		textMesh = GetComponent<TextMesh>();
	}
	
	public void StartUp(string text, Vector2 _pos, Vector2 _anchor, string _colour, string align, int _fontStyle, int _id){
		
		id = _id;
		
		// The same units as SCR_icon: 20 per screen-space unit, anchors re-centred on 0.5.
		pos = _pos * 20f;
		anchor = new Vector2((_anchor.x - 0.5f) * 20f, (_anchor.y - 0.5f) * 20f);
		
		colour = SCR_gui.GetTextColour(_colour);
		SetAlignment(align);
		SetStyle(_fontStyle);
		
		str = text;
		DisplayText();
		DisplayAlpha();
		SetScale();
		
	}
	
	public void AlterText(string text){
		str = SCR_gui.GetLocalizationText(text);
		DisplayText();
	}
	
	public void SetCharacterLimit(int limit){
		characterLimit = limit;
		DisplayText();
	}
	
	void DisplayText(){
		
		if(characterLimit <= 0){
			textMesh.text = str;
			return;
		}
		
		// Words are wrapped onto new lines so no line runs past the limit.
		string wrapped = string.Empty;
		string line = string.Empty;
		foreach(string word in str.Split(' ')){
			if(line.Length > 0 && line.Length + 1 + word.Length > characterLimit){
				wrapped += line + "\n";
				line = word;
			}else{
				line += (line.Length > 0 ? " " : string.Empty) + word;
			}
		}
		textMesh.text = wrapped + line;
		
	}
	
	public void SetAlignment(string align){
		
		if(align == "left"){
			textMesh.anchor = TextAnchor.MiddleLeft;
			textMesh.alignment = TextAlignment.Left;
		}else if(align == "right"){
			textMesh.anchor = TextAnchor.MiddleRight;
			textMesh.alignment = TextAlignment.Right;
		}else{
			textMesh.anchor = TextAnchor.MiddleCenter;
			textMesh.alignment = TextAlignment.Center;
		}
		
	}
	
	public void SetStyle(int _fontStyle){
		
		// Styles 0-9 use font 0, 10-19 font 1 and 20-29 font 2; each style has its own scale.
		fontStyle = _fontStyle;
		textMesh.font = SCR_gui.font[fontStyle / 10];
		renderer.material = SCR_gui.fontMat[fontStyle / 10];
		DisplayScale();
		
	}
	
	public void SetColour(string _colour){
		colour = SCR_gui.GetTextColour(_colour);
		DisplayAlpha();
	}
	
	public void SetTarget(){
		target = true;
	}
	
	public void SetGlower(){
		glower = true;
	}
	
	public void SetLifespan(float _lifeSpan){
		lifeSpan = _lifeSpan;
	}
	
	public void SetScaleMult(float _scaleMult){
		scaleMult = _scaleMult;
		DisplayScale();
	}
	
	public void ScaleSetup(float initial, float speed, float death){
		scale[0] = initial;
		scaleSpeed = new float[]{speed, speed};
		scaleDeath = death;
		DisplayScale();
	}
	
	public void SetScale(){
		
		if(!target){
			transform.position = new Vector3(anchor.x * SCR_gui.screenMult + pos.x, zDefault, anchor.y + pos.y);
		}
		
		DisplayScale();
		
	}
	
	public void UpdatePos(Vector3 _pos){
		transform.position = _pos;
	}
	
	void DisplayScale(){
		float myScale = scale[0] * scaleMult * SCR_gui.fontScale[fontStyle];
		transform.localScale = new Vector3(myScale, myScale, myScale);
	}
	
	void DisplayAlpha(){
		
		float a = alpha[0];
		
		// A glowing text pulses between half and full strength.
		if(glower){
			a *= 0.75f + 0.25f * Mathf.Cos(glowCounter);
		}
		
		textMesh.color = new Color(colour.x, colour.y, colour.z, a);
		
	}
	
	public void Appear(bool com){
		
		if(com){
			alpha[1] = 1;
		}else{
			alpha[1] = 0;
		}
		
	}
	
	public void Kill(){
		
		if(!fading){
			fading = true;
			alpha[1] = 0;
			scale[1] = scaleDeath;
		}
		
	}
	
	void Update () {
		
		if(scale[0] != scale[1]){
			int scaleID = fading ? 1 : 0;
			scale[0] = Mathf.Lerp(scale[0], scale[1], scaleSpeed[scaleID] * SCR_main.counterMult);
			if(Mathf.Abs(scale[0] - scale[1]) < 0.001f){
				scale[0] = scale[1];
			}
			DisplayScale();
		}
		
		if(alpha[0] != alpha[1]){
			alpha[0] = Mathf.MoveTowards(alpha[0], alpha[1], alphaSpeed * SCR_main.counterMult);
		}
		
		if(glower){
			glowCounter += Time.deltaTime * 6f;
		}
		
		DisplayAlpha();
		
		if(lifeSpan > 0 && !fading){
			lifeSpan = Mathf.MoveTowards(lifeSpan, 0, Time.deltaTime);
			if(lifeSpan == 0){
				Kill();
			}
		}
		
		if(fading && alpha[0] == 0){
			Destroy(gameObject);
		}
		
	}
	
}
