using UnityEngine;

/// <summary>
/// The pop tart a kart rides for a while: the kart hides, goes faster and rams aside every kart it
/// touches (SCR_vehicle does that while it rides); when the time is up the kart gets off.
/// </summary>
public class SCR_popTart : MonoBehaviour {
	
	private SCR_vehicle vehicle;
	private float counter;
	private float duration = 6f;
	private float hitCD;
	
	public void StartUp(SCR_vehicle _vehicle){
		vehicle = _vehicle;
		counter = duration;
	}
	
	void Update () {
		
		if(hitCD > 0){
			hitCD = Mathf.MoveTowards(hitCD, 0, Time.deltaTime);
		}
		
		counter = Mathf.MoveTowards(counter, 0, Time.deltaTime);
		if(counter == 0){
			vehicle.PopTartFinish();
			Kill();
		}
		
	}
	
	/// <summary>
	/// A kart rammed: an impact, once however many frames the karts stay touching.
	/// </summary>
	public void Hit(){
		if(hitCD == 0){
			hitCD = 0.5f;
			Instantiate(SCR_main.impactObj, transform.position, transform.rotation);
		}
	}
	
	public void Kill(){
		SCR_main.DestroyObj(gameObject);
	}
}
