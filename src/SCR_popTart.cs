using UnityEngine;

public class SCR_popTart : MonoBehaviour {
	
	public void StartUp(SCR_vehicle _vehicle){
		throw new System.NotImplementedException();
	}
	
	public void Hit(){
		throw new System.NotImplementedException();
	}
	
	public void Kill(){
		throw new System.NotImplementedException();
	}
}
