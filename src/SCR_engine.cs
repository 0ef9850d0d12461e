using UnityEngine;

/// <summary>
/// The kart's exhaust flames and drift sparks. Flames sit at the exhaust, as many as the vehicle
/// setup gives, and grow with a boost; sparks show while a drift is charged, brighter at the second
/// level.
/// </summary>
public class SCR_engine : MonoBehaviour {
	
	private SCR_vehicleSetup vs;
	private GameObject driftSpark;
	private GameObject[] flame = new GameObject[0];
	
	// Flame size: current and target.
	private float[] flameSize = new float[]{1, 1};
	private float[] flameSizeLevel = new float[]{1, 1.6f, 2.2f, 2.6f};
	private int flameTex;
	
	public void StartUp(SCR_vehicleSetup _vs, GameObject _driftSpark){
		
		vs = _vs;
		driftSpark = _driftSpark;
		
		driftSpark.transform.localPosition = vs.driftSparkOffset;
		driftSpark.transform.localScale = new Vector3(vs.driftSparkScaleX, 1, 1);
		KillSpark();
		
	}
	
	/// <summary>
	/// Places the flames at the exhaust: one on a pop tart, else one per flame of the setup. Returns
	/// the width the flames span, for the drift dust.
	/// </summary>
	public float SetFlame(int kartType, bool popTartOn, Transform exhaust){
		
		for(int i = 0; i < flame.Length; i ++){
			Destroy(flame[i]);
		}
		
		int total = popTartOn ? 1 : vs.flameTotal;
		flame = new GameObject[total];
		
		float width = 1;
		for(int i = 0; i < total; i ++){
			flame[i] = Instantiate(SCR_main.exhaustFlameObj, Vector3.zero, Quaternion.identity) as GameObject;
			flame[i].transform.parent = exhaust;
			flame[i].transform.localEulerAngles = vs.flameRot;
			flame[i].transform.localPosition = popTartOn ? Vector3.zero : vs.flameOffset[i];
			if(!popTartOn){
				width = Mathf.Max(width, Mathf.Abs(vs.flameOffset[i].z) * 2 + 1);
			}
		}
		
		DisplayFlame();
		
		return width;
		
	}
	
	public void UpdateEngine(){
		
		if(flameSize[0] != flameSize[1]){
			flameSize[0] = Mathf.MoveTowards(flameSize[0], flameSize[1], Time.deltaTime * 4f);
			DisplayFlame();
		}
		
	}
	
	public void Boost(int com){
		flameSize[1] = flameSizeLevel[com];
		flameTex = Mathf.Min(com, SCR_main.exhaustFlameTex.Length - 1);
		DisplayFlame();
	}
	
	public void KillFlame(){
		flameSize[1] = 1;
		flameTex = 0;
		DisplayFlame();
	}
	
	public void FlareUp(int com){
		driftSpark.renderer.enabled = true;
		driftSpark.transform.localScale = new Vector3(vs.driftSparkScaleX, 1, 1 + com);
	}
	
	public void KillSpark(){
		driftSpark.renderer.enabled = false;
	}
	
	void DisplayFlame(){
		
		for(int i = 0; i < flame.Length; i ++){
			flame[i].transform.localScale = new Vector3(flameSize[0], flameSize[0], flameSize[0]);
			flame[i].renderer.material.mainTexture = SCR_main.exhaustFlameTex[flameTex];
		}
		
	}
	
}
