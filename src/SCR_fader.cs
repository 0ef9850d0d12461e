using UnityEngine;

public class SCR_fader : MonoBehaviour {
	
	public bool fadeFinished;
	
	public void StartUp(string colour, bool fadeIn, float time, float exLength){
		throw new System.NotImplementedException();
	}
	
	public void FadeOut(){
		throw new System.NotImplementedException();
	}
}
