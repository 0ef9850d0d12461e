using UnityEngine;

public class SCR_playerControl : MonoBehaviour {
	
	public SCR_camStage cam;
	
	public void StartUp(int player){
		throw new System.NotImplementedException();
	}
	
	public void Intro(){
		throw new System.NotImplementedException();
	}
	
	public void Go(){
		throw new System.NotImplementedException();
	}
	
	public void BoostOn(bool com){
		throw new System.NotImplementedException();
	}
	
	public void Fallen(int how){
		throw new System.NotImplementedException();
	}
	
	public void ReversePressed(){
		throw new System.NotImplementedException();
	}
	
	public void TouchDirHeld(int dir){
		throw new System.NotImplementedException();
	}
}
