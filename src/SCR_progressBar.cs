using UnityEngine;

/// <summary>
/// The race's progress bar: a marker for each racer, its character's face, set along the bar by
/// how far through the race it is. The local players' markers are drawn larger and on top.
/// SCR_gui finds the bar by its name, progressBar, to rescale it with the screen.
/// </summary>
public class SCR_progressBar : MonoBehaviour {
	
	public float[] scaleBase = new float[2];
	public float markerSize;
	public Vector2 pos;
	public Vector2 anchor;
	public float zDefault;
	public Texture[] characterTex;
	
	private GUITexture[] marker;
	private float[] progress;
	private float[] scaleDefault;
	private float[] alpha = new float[]{0, 0};
	
	void Awake () {
		
		gameObject.name = "progressBar";
		
		SCR_vehicle[] vehicles = SCR_stage.vehicleStatic;
		marker = new GUITexture[vehicles.Length];
		progress = new float[vehicles.Length];
		for(int i = 0; i < vehicles.Length; i ++){
			int character = vehicles[i].character.id;
			GameObject markerObj = new GameObject(IsPlayer(vehicles[i].id) ? "you" : SCR_main.characterStr[character]);
			markerObj.transform.parent = transform;
			marker[vehicles[i].id] = markerObj.AddComponent<GUITexture>();
			marker[vehicles[i].id].texture = characterTex[character];
		}
		
		SetScale();
		DisplayAlpha();
		
	}
	
	void Update () {
		if(alpha[0] != alpha[1]){
			alpha[0] = Mathf.MoveTowards(alpha[0], alpha[1], SCR_main.counterMult);
			DisplayAlpha();
		}
	}
	
	public void SetScale(){
		
		scaleDefault = new float[]{scaleBase[0] * SCR_gui.resMult, scaleBase[1] * SCR_gui.resMult, markerSize * SCR_gui.resMult};
		
		// Placed like a stat bar: only the x offset is squeezed for aspect ratio.
		transform.position = new Vector3(anchor.x + pos.x * SCR_gui.aspectShrink, anchor.y + pos.y, zDefault);
		guiTexture.pixelInset = new Rect(scaleDefault[0] * -0.5f, scaleDefault[1] * -0.5f, scaleDefault[0], scaleDefault[1]);
		
		for(int i = 0; i < marker.Length; i ++){
			DisplayMarker(i);
		}
		
	}
	
	public void Appear(bool com){
		alpha[1] = com ? 1 : 0;
	}
	
	public void UpdateProgress(int vehicleId, float _progress, int lap){
		progress[vehicleId] = Mathf.Clamp01(_progress / SCR_stage.trackLength);
		DisplayMarker(vehicleId);
	}
	
	void DisplayMarker(int i){
		float size = scaleDefault[2];
		float z = zDefault + 1;
		if(IsPlayer(i)){
			size *= 1.4f;
			z += 1;
		}
		marker[i].transform.position = new Vector3(transform.position.x, transform.position.y, z);
		marker[i].pixelInset = new Rect(scaleDefault[0] * (progress[i] - 0.5f) - size * 0.5f, size * -0.5f, size, size);
	}
	
	void DisplayAlpha(){
		guiTexture.color = new Color(0.074f, 0.11f, 0.208f, alpha[0] * 0.4f);
		for(int i = 0; i < marker.Length; i ++){
			marker[i].color = new Color(0.5f, 0.5f, 0.5f, alpha[0] * 0.5f);
		}
	}
	
	bool IsPlayer(int id){
		return id < SCR_main.localPlayerTotal;
	}
}
