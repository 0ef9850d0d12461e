using UnityEngine;

public class SCR_steeringArrow : MonoBehaviour {	
	public void StartUp (int dir) {
		// A negative dir mirrors the arrow and puts it on the left.
		transform.localScale = new Vector3 (20 * dir, 1, 55);
		
		transform.position = new Vector3 (dir * 14.75f, -20, 0);
	}
}
