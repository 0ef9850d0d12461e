using UnityEngine;

public class SCR_firstPlay : MonoBehaviour {
	
	public static int MESSAGE_POS_UPPER = 0, MESSAGE_POS_LOWER = 1;
	
	public void CreateMessage(int message, int pos){
		throw new System.NotImplementedException();
	}
	
	public void MessageFinished(){
		throw new System.NotImplementedException();
	}
	
	public void ControlMessage(){
		throw new System.NotImplementedException();
	}
	
	public void FallMessage(){
		throw new System.NotImplementedException();
	}
	
	public void ObstacleMessage(){
		throw new System.NotImplementedException();
	}
	
	public void RocketBoostMessage(){
		throw new System.NotImplementedException();
	}
}
