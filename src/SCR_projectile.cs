using UnityEngine;

/// <summary>
/// A thrown lol face: it flies straight on, forward or backward as it was thrown, adding the
/// thrower's speed, and spins out the first other kart it meets; unmet, it is gone after its
/// life span.
/// </summary>
public class SCR_projectile : MonoBehaviour {
	
	private int ownerId;
	private float speed;
	private float speedBase = 75f;
	private float lifeSpan = 2.5f;
	
	public void StartUp(int _ownerId, float velMag, float scale, Vector3 pos, Quaternion rot, int fireDir){
		ownerId = _ownerId;
		
		transform.position = pos;
		transform.rotation = rot;
		if(fireDir != 1){
			transform.Rotate(Vector3.up * 180f);
		}
		transform.localScale = new Vector3(scale, scale, scale);
		
		// Thrown backward it is slowed by the thrower's own speed.
		speed = speedBase + velMag * fireDir;
	}
	
	void FixedUpdate () {
		
		transform.position += transform.forward * speed * Time.deltaTime;
		
		lifeSpan = Mathf.MoveTowards(lifeSpan, 0, Time.deltaTime);
		if(lifeSpan == 0){
			SCR_main.DestroyObj(gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider col){
		
		if(col.gameObject.tag == "Vehicle"){
			SCR_vehicle v = col.gameObject.GetComponent<SCR_vehicle>();
			
			if(v.id != ownerId){
				v.Hit(0, transform.forward * speed);
				Instantiate(SCR_main.impactLolObj, transform.position, transform.rotation);
				SCR_main.DestroyObj(gameObject);
			}
		}
		
	}
}
