using UnityEngine;

/// <summary>
/// A sad frog dropped behind its kart: it settles on the ground and spins out the first kart that
/// runs into it. Its owner drives on past it safely, until it comes round again on a later lap.
/// </summary>
public class SCR_sadFrog : MonoBehaviour {
	
	private int ownerId;
	private float lapProgress;
	
	private bool grounded;
	private float ySpeed;
	private int layerMask = 256 | 512; //road and offRoad
	
	public void StartUp(int _ownerId, float rotX, float _lapProgress){
		ownerId = _ownerId;
		lapProgress = _lapProgress;
		
		transform.rotation = Quaternion.Euler(new Vector3(0, rotX, 0));
		transform.position -= transform.forward * 2.5f;
	}
	
	void FixedUpdate () {
		
		if(!grounded){
			ySpeed = Mathf.MoveTowards(ySpeed, -30f, Time.deltaTime * 22f);
			
			RaycastHit hit;
			Vector3 move = Vector3.up * ySpeed * Time.deltaTime;
			if(Physics.Raycast(transform.position + Vector3.up * 0.5f, -Vector3.up, out hit, 0.75f - move.y, layerMask)){
				transform.position = hit.point;
				grounded = true;
			}else{
				transform.position += move;
				if(transform.position.y < SCR_stage.fallLevel){
					SCR_main.DestroyObj(gameObject);
				}
			}
		}
		
	}
	
	void OnTriggerEnter(Collider col){
		
		if(col.gameObject.tag == "Vehicle"){
			SCR_vehicle v = col.gameObject.GetComponent<SCR_vehicle>();
			
			if(v.id == ownerId && v.pathfinder.lapProgress >= lapProgress){
				return;
			}
			
			if(v.Hit(0, Vector3.zero)){
				Instantiate(SCR_main.splatObj, transform.position, transform.rotation);
				SCR_main.DestroyObj(gameObject);
			}
		}
		
	}
}
