using UnityEngine;

/// <summary>
/// The local player's driver, twin of SCR_opponent: the kart always drives forward (or backs up
/// while reverse is held) and steers by the steering arrows, or by the phone's tilt when the
/// control type is tilt. It owns the player's race camera, and respawns the kart after a fall.
/// </summary>
public class SCR_playerControl : MonoBehaviour {
	
	public SCR_camStage cam;
	
	private SCR_vehicle vehicle;
	private SCR_stage stage;
	
	// The arrows held this frame, 0 steering right and 1 left, and reverse.
	private bool[] dirHeld = new bool[2];
	private bool reverseHeld;
	
	private bool startBoost;
	private GameObject speedLine;
	
	public void StartUp(int player){
		
		stage = GameObject.FindWithTag("GameController").GetComponent<SCR_stage>();
		vehicle = GetComponent<SCR_vehicle>();
		vehicle.StartUpPlayer(player);
		
		GameObject camObject = Instantiate(SCR_gui.camObj[2], transform.position, transform.rotation) as GameObject;
		cam = camObject.GetComponent<SCR_camStage>();
		cam.StartUp(vehicle, player);
		
	}
	
	void FixedUpdate () {
		
		float dir = 0;
		if(SCR_input.controlType == SCR_input.CONTROL_TILT){
			dir = Mathf.Clamp(Input.acceleration.x * SCR_input.tiltMult[SCR_input.tiltSensitivity], -1, 1);
		}else{
			if(dirHeld[0]) dir += 1;
			if(dirHeld[1]) dir -= 1;
		}
		
		// A finger on the screen in the moment round "go" gives a boost start.
		if(stage.boostStartWindow && Input.touchCount > 0){
			startBoost = true;
		}
		
		vehicle.InputDir(dir);
		vehicle.InputSpeed(reverseHeld ? 2 : 1);
		vehicle.UpdateTurning();
		
		dirHeld = new bool[2];
		reverseHeld = false;
		
	}
	
	/// <summary>
	/// The intro shot starts in front of the kart; the camera then swings round behind it.
	/// </summary>
	public void Intro(){
		cam.transform.position = transform.position + transform.forward * 9f + Vector3.up * 2f;
		cam.transform.LookAt(transform.position);
	}
	
	public void Go(){
		if(startBoost){
			vehicle.BoostStart(2);
		}
	}
	
	public void BoostOn(bool com){
		if(com && !speedLine){
			speedLine = Instantiate(SCR_main.speedLineObj, cam.transform.position, cam.transform.rotation) as GameObject;
			speedLine.transform.parent = cam.transform;
			speedLine.renderer.material.mainTexture = SCR_main.speedLineTex;
		}
		if(!com && speedLine){
			Destroy(speedLine);
		}
	}
	
	/// <summary>
	/// how: 0 the kart has dropped below the course, and the camera stays to watch it go; 1 its
	/// fall is over, and it goes back to its checkpoint, followed again. (2, landed there, needs
	/// nothing here: the kart has its control back.)
	/// </summary>
	public void Fallen(int how){
		if(how == 0){
			cam.enabled = false;
		}
		if(how == 1){
			vehicle.ResetPos();
			cam.enabled = true;
		}
	}
	
	public void ReversePressed(){
		reverseHeld = true;
	}
	
	public void TouchDirHeld(int dir){
		dirHeld[dir] = true;
	}
}
