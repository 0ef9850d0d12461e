using UnityEngine;

public class SCR_courseData : MonoBehaviour {
	
	public static int COURSE_GRASSY = 0, COURSE_FOOD = 1, COURSE_SPACE = 2;
	public static string[] courseName;
	
	public Vector3[] boost_pos;
	public int[] boost_dir;
	public float[] boost_width;
	public Vector3[] coin_pos;
	public int[] coin_dir;
	public Vector3[] item_pos;
	public int[] item_dir;
	public Vector3[] jump_pos;
	public int[] jump_dir;
	public float[] jump_width;
	public int[] jump_event;
	public int[] startPoint_dir;
}
