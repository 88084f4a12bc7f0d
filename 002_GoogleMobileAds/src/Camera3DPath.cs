/*
 * Stores a recorded camera path as parallel keyframe arrays plus its total length.
 */
using UnityEngine;
public class Camera3DPath : MonoBehaviour {
	public Quaternion[] rot1, rot2;
	public Vector3[] pos;
	public float[] time;
	public float totalTime;
}
