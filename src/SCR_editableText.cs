using UnityEngine;

public class SCR_editableText : MonoBehaviour {
	
	public void StartUp(string text){
		throw new System.NotImplementedException();
	}
}
