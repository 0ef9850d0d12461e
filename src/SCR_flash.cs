using UnityEngine;

/// <summary>
/// Flashes a renderer between its own texture and a plain colour texture: white (type 0) when an
/// item is collected, red (type 1) when hit.
/// </summary>
public class SCR_flash : MonoBehaviour {
	
	private Renderer flashRenderer;
	private Texture tex;
	private int flashTotal;
	private int type;
	private float flashCounter;
	private bool flashOn;
	
	public void StartUp(Renderer _renderer, Texture _tex){
		flashRenderer = _renderer;
		tex = _tex;
		flashRenderer.material.mainTexture = tex;
	}
	
	public void Flash(int _flashTotal, int _type){
		flashTotal = _flashTotal;
		type = _type;
		flashCounter = 0;
		SetFlash(true);
	}
	
	void Update () {
		
		if(flashTotal > 0){
			
			flashCounter += Time.deltaTime;
			
			// Each on and off phase lasts 0.05 seconds; a flash is counted when it turns off.
			if(flashCounter >= 0.05f){
				flashCounter = 0;
				SetFlash(!flashOn);
				if(!flashOn){
					flashTotal --;
				}
			}
			
		}
		
	}
	
	void SetFlash(bool com){
		flashOn = com;
		if(flashOn){
			flashRenderer.material.mainTexture = SCR_main.colourTex[type];
		}else{
			flashRenderer.material.mainTexture = tex;
		}
	}
	
}
