using UnityEngine;

public class SCR_cup : MonoBehaviour {
	
	public void StartUp(int place){
		throw new System.NotImplementedException();
	}
}
