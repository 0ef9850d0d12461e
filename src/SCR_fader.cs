using UnityEngine;

/// <summary>
/// A full-screen colour over the scene. Fading in, it covers the screen over the given time and
/// then reports fadeFinished, staying until FadeOut. Fading out, it holds the cover for the extra
/// length, then clears over the given time and removes itself. Its time is real time, so a fade
/// asked for from the pause menu still runs.
/// </summary>
public class SCR_fader : MonoBehaviour {
	
	[HideInInspector] public bool fadeFinished;
	
	private Color colour;
	private float alpha;
	private float alphaTarget;
	private float speed;
	private float hold;
	
	public void StartUp(string _colour, bool fadeIn, float time, float exLength){
		
		colour = _colour == "white" ? Color.white : Color.black;
		speed = 1f / time;
		
		if(fadeIn){
			alpha = 0;
			alphaTarget = 1;
		}else{
			alpha = 1;
			alphaTarget = 0;
			hold = exLength * time;
		}
		
		DisplayAlpha();
		
	}
	
	public void FadeOut(){
		fadeFinished = false;
		alphaTarget = 0;
	}
	
	void Update () {
		
		if(hold > 0){
			hold = Mathf.MoveTowards(hold, 0, Time.unscaledDeltaTime);
			return;
		}
		
		alpha = Mathf.MoveTowards(alpha, alphaTarget, speed * Time.unscaledDeltaTime);
		DisplayAlpha();
		
		if(alpha == alphaTarget){
			if(alphaTarget == 1){
				fadeFinished = true;
			}else{
				Destroy(gameObject);
			}
		}
		
	}
	
	void DisplayAlpha(){
		renderer.material.color = new Color(colour.r, colour.g, colour.b, alpha);
	}
	
}
