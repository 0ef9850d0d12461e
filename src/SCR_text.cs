using UnityEngine;

public class SCR_text : MonoBehaviour {
	
	public int id;
	
	public void StartUp(string text, Vector2 pos, Vector2 anchor, string colour, string align, int fontStyle, int _id){
		throw new System.NotImplementedException();
	}
	
	public void AlterText(string text){
		throw new System.NotImplementedException();
	}
	
	public void Appear(bool com){
		throw new System.NotImplementedException();
	}
	
	public void Kill(){
		throw new System.NotImplementedException();
	}
	
	public void SetScale(){
		throw new System.NotImplementedException();
	}
	
	public void ScaleSetup(float initial, float speed, float death){
		throw new System.NotImplementedException();
	}
	
	public void SetAlignment(string align){
		throw new System.NotImplementedException();
	}
	
	public void SetCharacterLimit(int limit){
		throw new System.NotImplementedException();
	}
	
	public void SetColour(string colour){
		throw new System.NotImplementedException();
	}
	
	public void SetGlower(){
		throw new System.NotImplementedException();
	}
	
	public void SetLifespan(float _lifeSpan){
		throw new System.NotImplementedException();
	}
	
	public void SetScaleMult(float _scaleMult){
		throw new System.NotImplementedException();
	}
	
	public void SetStyle(int fontStyle){
		throw new System.NotImplementedException();
	}
	
	public void SetTarget(){
		throw new System.NotImplementedException();
	}
	
	public void UpdatePos(Vector3 pos){
		throw new System.NotImplementedException();
	}
}
