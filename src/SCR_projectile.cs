using UnityEngine;

public class SCR_projectile : MonoBehaviour {
	
	public void StartUp(int ownerId, float velMag, float scale, Vector3 pos, Quaternion rot, int fireDir){
		throw new System.NotImplementedException();
	}
}
