using UnityEngine;

public class SCR_progressBar : MonoBehaviour {
	
	public void SetScale(){
		throw new System.NotImplementedException();
	}
	
	public void Appear(bool com){
		throw new System.NotImplementedException();
	}
	
	public void UpdateProgress(int vehicleId, float progress, int lap){
		throw new System.NotImplementedException();
	}
}
