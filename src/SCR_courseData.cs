using UnityEngine;

/// <summary>
/// The course layout, in course units (SCR_courseSetup scales them by the track scale): the path
/// round the loop, the start grid, and the boost pads, jump pads, coins and item boxes on it.
/// Directions count 45-degree steps round the vertical axis. Every course has the same plain
/// layout: a flat loop of two straights and two half circles, driven clockwise.
/// </summary>
public class SCR_courseData : MonoBehaviour {
	
	public static int COURSE_GRASSY = 0, COURSE_FOOD = 1, COURSE_SPACE = 2;
	public static string[] courseName;
	
	// Path nodes in race order; node 0 is the start line and each node faces the next.
	public Vector3[] path_pos = new Vector3[]{
		new Vector3(-60, 0, -30), new Vector3(-60, 0, 60), new Vector3(-57.96f, 0, 75.53f), new Vector3(-51.96f, 0, 90),
		new Vector3(-42.43f, 0, 102.43f), new Vector3(-30, 0, 111.96f), new Vector3(-15.53f, 0, 117.96f), new Vector3(0, 0, 120),
		new Vector3(15.53f, 0, 117.96f), new Vector3(30, 0, 111.96f), new Vector3(42.43f, 0, 102.43f), new Vector3(51.96f, 0, 90),
		new Vector3(57.96f, 0, 75.53f), new Vector3(60, 0, 60), new Vector3(60, 0, -60), new Vector3(57.96f, 0, -75.53f),
		new Vector3(51.96f, 0, -90), new Vector3(42.43f, 0, -102.43f), new Vector3(30, 0, -111.96f), new Vector3(15.53f, 0, -117.96f),
		new Vector3(0, 0, -120), new Vector3(-15.53f, 0, -117.96f), new Vector3(-30, 0, -111.96f), new Vector3(-42.43f, 0, -102.43f),
		new Vector3(-51.96f, 0, -90), new Vector3(-57.96f, 0, -75.53f), new Vector3(-60, 0, -60)
	};
	// Half the path's width at each node; a kart 0.9 of it off the middle has left the course.
	public float[] path_width = new float[]{ 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25 };
	
	// The grid behind the start line, pole first, two abreast.
	public Vector3[] startPoint_pos = new Vector3[]{
		new Vector3(-64, 0, -34), new Vector3(-56, 0, -37.5f),
		new Vector3(-64, 0, -41), new Vector3(-56, 0, -44.5f),
		new Vector3(-64, 0, -48), new Vector3(-56, 0, -51.5f)
	};
	public int[] startPoint_dir = new int[]{ 0 };
	
	public Vector3[] boost_pos = new Vector3[]{ new Vector3(-60, 0, -15) };
	public int[] boost_dir = new int[]{ 0 };
	public float[] boost_width = new float[]{ 20 };
	
	public Vector3[] coin_pos = new Vector3[]{ new Vector3(-67.5f, 0, 35), new Vector3(-62.5f, 0, 35), new Vector3(-57.5f, 0, 35), new Vector3(-52.5f, 0, 35) };
	public int[] coin_dir = new int[]{ 0, 0, 0, 0 };
	
	public Vector3[] item_pos = new Vector3[]{ new Vector3(-67.5f, 0, 55), new Vector3(-62.5f, 0, 55), new Vector3(-57.5f, 0, 55), new Vector3(-52.5f, 0, 55) };
	public int[] item_dir = new int[]{ 0, 0, 0, 0 };
	
	public Vector3[] jump_pos = new Vector3[]{ new Vector3(60, 0, 50) };
	public int[] jump_dir = new int[]{ 4 };
	public float[] jump_width = new float[]{ 20 };
	public int[] jump_event = new int[]{ 0 };
}
