using UnityEngine;

/// <summary>
/// Builds the course from SCR_courseData: the scenery (sky, water, arrow post) and, for a race,
/// the road along the path, the path the racers follow, the start grid and the course parts
/// (boost pads, jump pads, item boxes, coins), each started here.
/// </summary>
public class SCR_courseSetup : MonoBehaviour {
	
	public Vector3[] startPoint;
	
	// The plain layout is built at its own size.
	private float trackScale = 1f;
	
	public void StartUp(int track, bool race){
		
		SCR_courseData cData = GetComponent<SCR_courseData>();
		
		GameObject course = Instantiate(Resources.Load("Objects/Track/OBJ_course", typeof(GameObject))) as GameObject;
		course.transform.Find("sky").GetComponent<SCR_sky>().StartUp(track, trackScale);
		// The water below the course is its fall level.
		course.transform.Find("water").GetComponent<SCR_water>().StartUp(0, trackScale);
		SCR_stage.waterOn = true;
		course.transform.Find("arrowPost").GetComponent<SCR_arrowPost>().StartUp();
		
		if(race){
			
			SetupPath(cData, track);
			
			course.transform.Find("boostPads").GetComponent<SCR_boostPadControl>().StartUp(trackScale, 0);
			course.transform.Find("jumpPads").GetComponent<SCR_jumpPadControl>().StartUp(trackScale);
			
			GameObject holder = Resources.Load("Objects/Track/OBJ_itemHolder", typeof(GameObject)) as GameObject;
			SCR_itemHolder items = (Instantiate(holder) as GameObject).GetComponent<SCR_itemHolder>();
			items.StartUp(0, trackScale, cData);
			SCR_stage.coinHolder = (Instantiate(holder) as GameObject).GetComponent<SCR_itemHolder>();
			SCR_stage.coinHolder.StartUp(1, trackScale, cData);
			
			startPoint = new Vector3[cData.startPoint_pos.Length];
			for(int i = 0; i < startPoint.Length; i ++){
				startPoint[i] = cData.startPoint_pos[i] * trackScale;
			}
			
		}
		
	}
	
	/// <summary>
	/// One node a path point, facing the next, with the line across the road at it; and a flat
	/// road box on the road layer along each stretch, long enough to close the corner. The road's
	/// edge is inside the path's fall line, so a kart that leaves the road drops off it.
	/// </summary>
	void SetupPath(SCR_courseData cData, int track){
		
		int total = cData.path_pos.Length;
		
		SCR_stage.path = new Transform[total];
		SCR_stage.path0 = new Vector3[total];
		SCR_stage.path1 = new Vector3[total];
		SCR_stage.pathWidth = new float[total];
		SCR_stage.pathDist = new float[total];
		SCR_stage.pathCheckPoint = new int[total];
		SCR_stage.lapLength = 0;
		
		Transform pathHolder = new GameObject("path").transform;
		Transform roadHolder = new GameObject("road").transform;
		
		for(int i = 0; i < total; i ++){
			
			Vector3 pos = cData.path_pos[i] * trackScale;
			Vector3 next = cData.path_pos[(i + 1) % total] * trackScale;
			
			Transform node = new GameObject("path_" + i).transform;
			node.position = pos;
			node.rotation = Quaternion.LookRotation(next - pos);
			node.parent = pathHolder;
			
			float width = cData.path_width[i] * trackScale;
			SCR_stage.path[i] = node;
			SCR_stage.path0[i] = pos - node.right * width;
			SCR_stage.path1[i] = pos + node.right * width;
			SCR_stage.pathWidth[i] = width;
			SCR_stage.pathDist[i] = Vector3.Distance(pos, next);
			SCR_stage.pathCheckPoint[i] = i;
			SCR_stage.lapLength += SCR_stage.pathDist[i];
			
			GameObject road = new GameObject("road_" + i);
			road.layer = 8;
			road.transform.position = (pos + next) * 0.5f;
			road.transform.rotation = node.rotation;
			road.transform.parent = roadHolder;
			BoxCollider box = road.AddComponent<BoxCollider>();
			box.size = new Vector3(width * 1.7f, 1, SCR_stage.pathDist[i] + width);
			box.center = new Vector3(0, -0.5f, 0);
			
		}
		
		SCR_stage.route = SCR_stage.path;
		SCR_stage.trackLength = SCR_stage.lapLength * SCR_main.trackLapTotal[track];
		
	}
	
}
