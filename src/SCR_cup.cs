using UnityEngine;

/// <summary>
/// The trophy shown at the award ceremony: gold, silver or bronze for the place won, turning on
/// its stand.
/// </summary>
public class SCR_cup : MonoBehaviour {
	
	public Texture[] cupTex = new Texture[3];
	public float spinSpeed = 60;
	
	public void StartUp(int place){
		renderer.material.mainTexture = cupTex[place];
	}
	
	void Update () {
		transform.Rotate(Vector3.up * spinSpeed * Time.deltaTime);
	}
	
}
