using UnityEngine;

public class SCR_grenadeShell : MonoBehaviour {
	
	public void StartUp(int ownerId){
		throw new System.NotImplementedException();
	}
}
