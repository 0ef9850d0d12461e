using UnityEngine;

public class SCR_engine : MonoBehaviour {
	
	public void StartUp(SCR_vehicleSetup vs, GameObject driftSpark){
		throw new System.NotImplementedException();
	}
	
	public float SetFlame(int kartType, bool popTartOn, Transform exhaust){
		throw new System.NotImplementedException();
	}
	
	public void UpdateEngine(){
		throw new System.NotImplementedException();
	}
	
	public void Boost(int com){
		throw new System.NotImplementedException();
	}
	
	public void FlareUp(int com){
		throw new System.NotImplementedException();
	}
	
	public void KillFlame(){
		throw new System.NotImplementedException();
	}
	
	public void KillSpark(){
		throw new System.NotImplementedException();
	}
}
