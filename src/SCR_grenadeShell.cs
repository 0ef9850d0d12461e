using UnityEngine;

/// <summary>
/// A noob tube's grenade: launched along its muzzle with the firing kart's speed added, it falls
/// in an arc and blows up where it lands, spinning out every other kart in the blast.
/// </summary>
public class SCR_grenadeShell : MonoBehaviour {
	
	private int ownerId;
	private Vector3 velocity;
	private float launchSpeed = 45f;
	private float gravity = -30f;
	private float blastRadius = 6f;
	private int layerMask = 256 | 512; //road and offRoad
	
	public void StartUp(int _ownerId){
		ownerId = _ownerId;
		velocity = transform.forward * launchSpeed;
		
		for(int i = 0; i < SCR_stage.vehicleStatic.Length; i ++){
			if(SCR_stage.vehicleStatic[i].id == ownerId){
				velocity += SCR_stage.vehicleStatic[i].velocity;
			}
		}
	}
	
	void FixedUpdate () {
		
		velocity += Vector3.up * gravity * Time.deltaTime;
		Vector3 move = velocity * Time.deltaTime;
		
		RaycastHit hit;
		if(Physics.Raycast(transform.position, move, out hit, move.magnitude, layerMask)){
			Explode(hit.point);
		}else{
			transform.position += move;
			if(transform.position.y < SCR_stage.fallLevel){
				SCR_main.DestroyObj(gameObject);
			}
		}
		
	}
	
	void Explode(Vector3 pos){
		
		Instantiate(SCR_main.impactObj, pos, Quaternion.identity);
		
		for(int i = 0; i < SCR_stage.vehicleStatic.Length; i ++){
			SCR_vehicle v = SCR_stage.vehicleStatic[i];
			Vector3 away = v.transform.position - pos;
			if(v.id != ownerId && away.magnitude < blastRadius){
				v.Hit(0, away.normalized);
			}
		}
		
		SCR_main.DestroyObj(gameObject);
		
	}
}
