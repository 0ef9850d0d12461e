using UnityEngine;

/// <summary>
/// The player's race camera: it follows the kart from behind along the kart's camera direction and
/// shakes when the kart is hit. It also holds that player's race GUI: the item buttons, the lap,
/// the place, and the finish.
/// </summary>
public class SCR_camStage : MonoBehaviour {
	
	private SCR_vehicle vehicle;
	private int id;
	private Transform cam;
	
	private Vector3 offset = new Vector3(0, 3f, -7f);
	private float followSpeed = 6f;
	private float shake;
	
	// Texts of id 5 go when the race is over; the place (id 6) stays for the finish display.
	private SCR_text lapText;
	private SCR_text placeText;
	private int place = -1;
	
	public void StartUp(SCR_vehicle _vehicle, int _id){
		vehicle = _vehicle;
		id = _id;
		cam = transform.Find("cam");
	}
	
	void LateUpdate () {
		
		Quaternion dir = vehicle.camDir.transform.rotation;
		transform.position = Vector3.Lerp(transform.position, vehicle.transform.position + dir * offset, Time.deltaTime * followSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, dir, Time.deltaTime * followSpeed);
		
		if(shake > 0){
			shake = Mathf.MoveTowards(shake, 0, Time.deltaTime);
			cam.localPosition = new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
		}
		
	}
	
	public void CreateGui(bool com){
		if(com){
			vehicle.itemHandler.CreateItemButton(id, Vector2.zero, 1);
			lapText = SCR_gui.CreateText(string.Empty, new Vector2(-0.04f, -0.06f), new Vector2(1, 1), "white", "right", 1, 5);
			DisplayLap(1);
			// Alone in a time trial there is no place to show.
			if(SCR_main.vehicleTotal > 1){
				placeText = SCR_gui.CreateText(" ", new Vector2(-0.04f, -0.14f), new Vector2(1, 1), "orange", "right", 12, 6);
			}
		}
	}
	
	public void UpdatePlace(int _place){
		if(placeText && _place != place){
			place = _place;
			placeText.AlterText(PlaceStr());
		}
	}
	
	public void UpdateLap(int lap){
		DisplayLap(lap);
		if(lap == SCR_main.trackLapTotal[SCR_main.track]){
			SCR_text finalLap = SCR_gui.CreateText("RACE_LABEL_FINALLAP", new Vector2(0, 0.15f), new Vector2(0.5f, 0.5f), "yellow", "middle", 12, 5);
			finalLap.SetLifespan(2f);
		}
	}
	
	public void RaceFinish(bool good){
		if(lapText){
			lapText.Kill();
		}
		SCR_gui.CreateText("RACE_LABEL_FINISH", new Vector2(0, 0.15f), new Vector2(0.5f, 0.5f), good ? "yellow" : "red", "middle", 13, 5);
	}
	
	/// <summary>
	/// Shows the final place large in the middle of the screen, growing in when animated, or takes
	/// it away.
	/// </summary>
	public void DisplayPlace(bool show, bool animate){
		if(placeText){
			placeText.Kill();
			placeText = null;
			if(show){
				placeText = SCR_gui.CreateText(PlaceStr(), new Vector2(0, 0.05f), new Vector2(0.5f, 0.5f), "orange", "middle", 13, 6);
				if(animate){
					placeText.ScaleSetup(3f, 1.5f, 1f);
				}
			}
		}
	}
	
	public void Shake(float amount){
		shake = Mathf.Max(shake, amount);
	}
	
	void DisplayLap(int lap){
		lapText.AlterText(SCR_gui.GetLocalizationText("RACE_LABEL_LAP") + " " + lap + "/" + SCR_main.trackLapTotal[SCR_main.track]);
	}
	
	string PlaceStr(){
		return (place + 1).ToString() + SCR_gui.placeStr[place];
	}
}
