using UnityEngine;

public class SCR_flash : MonoBehaviour {
	
	public void StartUp(Renderer _renderer, Texture tex){
		throw new System.NotImplementedException();
	}
	
	public void Flash(int com, int type){
		throw new System.NotImplementedException();
	}
}
