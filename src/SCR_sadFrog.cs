using UnityEngine;

public class SCR_sadFrog : MonoBehaviour {
	
	public void StartUp(int ownerId, float rotX, float lapProgress){
		throw new System.NotImplementedException();
	}
}
