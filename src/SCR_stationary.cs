/*
 * Assigns the inspector texture to this object's material on wake.
 */
using UnityEngine;

public class SCR_stationary : MonoBehaviour {
	public Texture tex;

	void Awake () {
		renderer.material.mainTexture = tex;
	}
}
