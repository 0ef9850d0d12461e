using UnityEngine;

public class SCR_camStage : MonoBehaviour {
	
	public void DisplayPlace(bool show, bool animate){
		throw new System.NotImplementedException();
	}
	
	public void CreateGui(bool com){
		throw new System.NotImplementedException();
	}
	
	public void UpdatePlace(int place){
		throw new System.NotImplementedException();
	}
	
	public void UpdateLap(int lap){
		throw new System.NotImplementedException();
	}
	
	public void RaceFinish(bool good){
		throw new System.NotImplementedException();
	}
	
	public void Shake(float amount){
		throw new System.NotImplementedException();
	}
}
