/*
 * Tracks a racer's place along the stage's ring of path nodes. path holds 10 consecutive node
 * indices with wraparound. CalculateProgress shifts that window when the racer passes the next
 * node or drops behind the current one, summing segment lengths into progress, lap and
 * lapProgress. GetFuturePath walks ahead from semiProgress to find a lookahead point and sets
 * navPath.
 */
using UnityEngine;

public class SCR_pathfinder : MonoBehaviour {
	//VARIABLES
	//PROGRESS
	public float progress, lapProgress;
	public int lap = 1;
	
	[HideInInspector]
	public bool trackProgress = true;
		
	float progressAccumulated;
	
	public float sideDist;
	
	//PATH
	float semiProgress;
	
	public int navPath;
	
	//Path[0] is the main path, and path[1] is the next path used to calculate progress
	//Other paths are used for opponent navigation/racing lookahead
	public int[] path = new int[10];
	
	
	//PATH CALCULATION
	public void NewPath (int newPath) {
	path[0] = GetPath(newPath);
	
	for (int i = 1; i < path.Length; i++) {
		path[i] = GetPath(path[i - 1] + 1);
	}
	}
	int GetPath (int p) {
	// Only one step past either end is mapped; with 30 nodes, 30 becomes 0 and −1 becomes 29.
	if (p > SCR_stage.path.Length - 1) {
		p = 0;
	} else if (p < 0) {
		p = SCR_stage.path.Length - 1;
	}
	return (p);
	}
	
	//PROGRESS
	public Transform[] CalculateProgress (Vector3 pos) {
	Transform[] pathTrans;
	
	int i = 0;
	pathTrans = GetPathTrans();
	
	Vector3[] localOffset = new Vector3[2];
	
	i = 0;
	while (i < 2) {
		localOffset[i] = pathTrans[i].transform.InverseTransformDirection(pos - pathTrans[i].transform.position);
		if (i == 0) {
			// Lateral offset measured in path widths of the current node, along its local x.
			sideDist = localOffset[i].x / SCR_stage.pathWidth[path[i]];
		}
		i += 1;
	}
	
	// A local z at or above −0.01 means the racer has passed the next node; the recursive call
	// handles several nodes crossed in one step.
	if (localOffset[1].z >= -0.01f) {
		progressAccumulated += SCR_stage.pathDist[path[0]];
		
		NewPath(path[1]);
		pathTrans = GetPathTrans();
		
		CalculateProgress(pos);
	} else if (localOffset[0].z < -0.01f) {
		// Shifting first makes path[0] the previous node, so its length is the one removed.
		NewPath(path[0] - 1);
		progressAccumulated -= SCR_stage.pathDist[path[0]];
		
		pathTrans = GetPathTrans();
		
		CalculateProgress(pos);
	}
	
	
	// Example: a 20-unit segment with the racer 5 units from the next node's line gives 15.
	semiProgress = SCR_stage.pathDist[path[0]] - SCR_main.DistancePointLine(transform.position, SCR_stage.path0[path[1]], SCR_stage.path1[path[1]]);
	
	if (trackProgress) {
		progress = progressAccumulated + semiProgress;
		// Example: with lapLength 1000 and progress 2350, lap is 3 and lapProgress is 350.
		lap = Mathf.FloorToInt(progress / SCR_stage.lapLength) + 1;
		lap = Mathf.Clamp(lap, 1, SCR_main.trackLapTotal[SCR_main.track]);
		
		lapProgress = progress;
		if (lap > 1) {
			lapProgress -= (lap - 1) * SCR_stage.lapLength;
		}
	}
	
	return (pathTrans);
	}
	
	//RESET// - set to new path, and progress from semiProgress in that path
	public void ResetPos (int newPath) {
	NewPath(newPath);
	
	if (trackProgress) {
		semiProgress = 0;
		progressAccumulated = 0;
		
		// Sums the lengths of the nodes before newPath, then adds the completed laps.
		for (int i = 0; i < newPath; i++) {
			progressAccumulated += SCR_stage.pathDist[i];
		}
		progressAccumulated += (lap - 1) * SCR_stage.lapLength;
		
		progress = progressAccumulated;
	}
	}
	
	//FORWARD POSITION
	public Vector3 GetFuturePath (float forwardTotal) {
	if (forwardTotal < 0) {
		forwardTotal = 0;
	}
	
	Vector3 pos = Vector3.zero;
	
	float segmentPos = semiProgress;
	
	int[] pathNew = new int[]{path[0], path[1]};
	
	//Path
	while (forwardTotal > 0) {
		// Walks in 0.5-unit steps, so 33 units take 66 iterations.
		forwardTotal -= 0.5f;
		
		segmentPos += 0.5f;
		
		if (segmentPos > SCR_stage.pathDist[pathNew[0]]) {
			segmentPos -= SCR_stage.pathDist[pathNew[0]];
			
			pathNew[0] = pathNew[1];
			pathNew[1] = GetPath(pathNew[0] + 1);
		}
	}
	
	// The point is interpolated within the reached segment and shifted by the same sideDist the
	// racer holds.
	pos = Vector3.Lerp(SCR_stage.path[pathNew[0]].transform.position, SCR_stage.path[pathNew[1]].transform.position, segmentPos / SCR_stage.pathDist[pathNew[0]]);
	pos += SCR_stage.path[pathNew[0]].transform.right * sideDist * SCR_stage.pathWidth[pathNew[0]];
	
	
	// Points steering one node past the end of the lookahead segment.
	navPath = GetPath(pathNew[1] + 1);
	
	return (pos);
	}
	
	//Paths
	Transform[] GetPathTrans () {
	return new Transform[]{SCR_stage.path[path[0]], SCR_stage.path[path[1]]};
	}
}
