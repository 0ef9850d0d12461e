using UnityEngine;

public class SCR_courseSetup : MonoBehaviour {
	
	public Vector3[] startPoint;
	
	public void StartUp(int track, bool race){
		throw new System.NotImplementedException();
	}
}
