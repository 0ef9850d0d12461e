/*
 * A grenade launcher mounted on a target transform. StartUp must run first, because it parents the
 * launcher at a fixed offset and tilt and stores target and ownerId, which the later calls use.
 * Launch plays a sound, adds a blast effect as a child, and fires a shell tagged with the owner.
 * Kill waits 0.6 s and then calls Explode, which leaves a vanish effect on the target and destroys
 * the launcher.
 */
using UnityEngine;
using System.Collections;

public class SCR_noobTube : MonoBehaviour {
	//VARIABLES
	public GameObject grenadeShellObj, vanishObj, launchBlastObj;
	public Texture tex;
	
	int ownerId;
	
	Transform target;
	
	Vector3 offset = new Vector3(0, 1.31f, -0.75f);
	
	//STARTUP//
	public void StartUp (Transform _target, int _id) {
	ownerId = _id;
	target = _target;
	
	transform.parent = target.transform;
	transform.localPosition = offset;
	transform.localEulerAngles = new Vector3(286, 180, 180);
	
	renderer.material.mainTexture = tex;
	}
	
	//LAUNCH//
	public void Launch () {
	GetComponent<SCR_sound>().Play(0);
	
	GameObject launchBlast;
	launchBlast = Instantiate(launchBlastObj, transform.position, transform.rotation) as GameObject;
	launchBlast.transform.parent = transform;
	launchBlast.transform.localPosition = new Vector3(0, -1f, 0);
	
	GameObject shell;
	shell = Instantiate(grenadeShellObj, transform.position, transform.rotation) as GameObject;
	shell.transform.parent = transform;
	shell.transform.localEulerAngles = new Vector3(90, 0, 0);
	shell.transform.localPosition = new Vector3(0, -0.9f, 0);
	
	// The shell is parented only so it can be placed in the launcher's local frame; detaching it
	// lets it move on its own.
	shell.transform.parent = null;
	shell.GetComponent<SCR_grenadeShell>().StartUp(ownerId);
	}
	
	//KILL
	public void Kill () {
	StartCoroutine("Vanish");
	}
	
	IEnumerator Vanish () {
	yield return new WaitForSeconds(0.6f);
	Explode();
	}
	public void Explode () {
	GameObject vanishEffect;
	vanishEffect = Instantiate(vanishObj, transform.position, Quaternion.identity) as GameObject;
	// The effect stays with the target after the launcher is destroyed.
	vanishEffect.transform.parent = target.transform;
	
	SCR_main.DestroyObj(gameObject);
	}
}
