/*
 * Flies a camera rig with a gamepad, samples its pose into a list at a fixed tick, replays the
 * list, and copies it into the Camera3DPath on the same object when Save is pressed. The rig is
 * two new objects above the camera: the root takes movement and yaw, the middle one pitch. Each
 * sample holds root rotation, middle rotation, root position and elapsed record time. Update runs
 * Record or playback by State, reads the button edges, moves the rig unless playing back, and then
 * registers this frame's buttons. State is -1 idle, 1 recording, 2 paused, 3 playing back.
 */
using UnityEngine;
using System.Collections;
public class CameraRecorder : MonoBehaviour {
	public float speed = 0.3f;
	public string record_file_location = "Rec01";
	public float movement_speed = 1f, rotation_speed = 1f;
	/// <summary>
	/// Compared with the combined deflection of a stick, not with each axis.
	/// </summary>
	float deadzone = 0.3f, rotdeadzone = 0.3f;
	/// <summary>
	/// Button name to edge state: 0 up, 1 just pressed, 2 held, 3 just released.
	/// </summary>
	Hashtable controller = new Hashtable ();
	public float record_tickrate = 0.01f;
	ArrayList recording = new ArrayList ();
	int State = -1;
	public float playback_speed = 1f;
	int factor = 30;
	float delay;
	Transform parent_parent;
	Transform parent;
	float overallRecordTime;
	float deltaTime;
	Quaternion targetRot1;
	Quaternion targetRot2;
	Vector3 targetPosition;
	Quaternion previousTargetRot1;
	Quaternion previousTargetRot2;
	Vector3 previousTargetPosition;
	float overallOffset;
	float previousTime;
	float f;
	float L_Left_Right;
	float L_Up_Down;
	float Up_Down;
	float R_Left_Right;
	float R_Up_Down;
	float smooth_L_Left_Right;
	float smooth_L_Up_Down;
	float smooth_Up_Down;
	float smooth_R_Up_Down;
	float smooth_R_Left_Right;
	int frame;
	void Start () {
		controller.Add ("A", 0);
		controller.Add ("B", 0);
		controller.Add ("Y", 0);
		controller.Add ("X", 0);
		controller.Add ("START", 0);
		controller.Add ("SELECT", 0);
		controller.Add ("R", 0);
		controller.Add ("L", 0);
		controller.Add ("RTHUMB", 0);
		controller.Add ("LTHUMB", 0);
		createParents ();
	}
	void createParents () {
		parent_parent = new GameObject ().transform;
		parent = new GameObject ().transform;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.Euler (Vector3.zero);
		transform.parent = parent;
		parent.parent = parent_parent;
	}
	void OnGUI () {
		GUI.Label (new Rect (100f, 100f, 100f, 100f), overallRecordTime.ToString ());
		GUI.Label (new Rect (100f, 120f, 100f, 100f), f.ToString ());
		if (State == 3)
			GUI.Label (new Rect (100f, 140f, 100f, 100f), (Time.time - deltaTime).ToString ());
		record_file_location = entry (new Vector2 (80f, 120f), 120, record_file_location);
		if (GUI.Button (new Rect (20f, 20f, 120f, 20f), "Save")) {
			// Copies the samples into the Camera3DPath arrays, one index each; totalTime is set by
			// the A stop press, not here.
			Camera3DPath savePath = GetComponent <Camera3DPath> ();
			savePath.rot1 = new Quaternion[recording.Count];
			savePath.rot2 = new Quaternion[recording.Count];
			savePath.pos = new Vector3[recording.Count];
			savePath.time = new float[recording.Count];
			for (int load = 0; load < recording.Count; load++) {
				Quaternion rot;
				Vector3 pos;
				rot = (Quaternion)((ArrayList)recording [load])[0];
				savePath.rot1.SetValue (rot, load);
				rot = (Quaternion)((ArrayList)recording [load])[1];
				savePath.rot2.SetValue (rot, load);
				pos = (Vector3)((ArrayList)recording [load])[2];
				savePath.pos.SetValue (pos, load);
				savePath.time.SetValue ((float)((ArrayList)recording [load])[3], load);
			}
		}
	}
	string entry (Vector2 pos, int true_size, string text) {
		// Example: pos (80, 120) and size 120 give a 120 by 24 field at (200, 108); size/10 and
		// size/5 are integer divisions.
		string input = GUI.TextField (new Rect (pos.x + true_size, pos.y - true_size / 10, true_size, true_size / 5), text);
		return input;
	}
	void Update () {
		if (State == 1)
			Record ();
		else if (State == 3)
			playback ();
		// check_buttons reads the states registered at the end of the previous Update, so only one
		// call sees a press as 1.
		check_buttons ();
		if (State != 3)
			Movement ();
		register_buttons ();
	}
	int getbutton (string button) {
		return (int)controller [button];
	}
	void Record () {
		// delay resets to 0 rather than keeping the remainder, so samples are at least
		// record_tickrate apart; at 60 frames per second each frame adds about 0.0167 s, above the
		// default 0.01, so a sample is taken every frame.
		delay += Time.deltaTime;
		// Advances only here, so paused time is left out of sample times.
		overallRecordTime += Time.deltaTime;
		if (delay >= record_tickrate || frame == 0) {
			frame++;
			delay = 0f;
			ArrayList newFrame = new ArrayList ();
			newFrame.Add (transform.parent.parent.rotation);
			newFrame.Add (transform.parent.rotation);
			newFrame.Add (transform.parent.parent.position);
			newFrame.Add (overallRecordTime);
			recording.Add (newFrame);
		}
	}
	float get_deflection (float num1, float num2) {
		// Length of the stick vector, so the deadzone is radial: (0.2, 0.2) gives about 0.28 and
		// is zeroed under the 0.3 default.
		return Mathf.Pow (Mathf.Pow (Mathf.Abs (num1), 2f) + Mathf.Pow (Mathf.Abs (num2), 2f), 0.5f);
	}
	float lerp (float num1, float num2) {
		// Closes 1/30 of the gap per call, so smoothing depends on frame rate; from 0 toward 1 the
		// value is about 0.033 after one frame.
		return num1 + (num2 - num1) / factor;
	}
	void Movement () {
		L_Left_Right = Input.GetAxis ("Left Joystick X");
		L_Up_Down = Input.GetAxis ("Left Joystick Y");
		R_Left_Right = Input.GetAxis ("Right Joystick X");
		R_Up_Down = Input.GetAxis ("Right Joystick Y");
		Up_Down = Input.GetAxis ("Triggers");
		float L_Dir = get_deflection (L_Left_Right, L_Up_Down);
		float R_Dir = get_deflection (R_Left_Right, R_Up_Down);
		if (Mathf.Abs (Up_Down) <= deadzone)
			Up_Down = 0;
		if (Mathf.Abs (L_Dir) <= deadzone) {
			L_Left_Right = 0;
			L_Up_Down = 0;
		}
		if (Mathf.Abs (R_Dir) <= rotdeadzone) {
			R_Left_Right = 0;
			R_Up_Down = 0;
		}
		smooth_L_Left_Right = lerp (smooth_L_Left_Right, L_Left_Right);
		smooth_L_Up_Down = lerp (smooth_L_Up_Down, L_Up_Down);
		smooth_Up_Down = lerp (smooth_Up_Down, Up_Down);
		smooth_R_Left_Right = lerp (smooth_R_Left_Right, R_Left_Right);
		smooth_R_Up_Down = lerp (smooth_R_Up_Down, R_Up_Down);
		L_Left_Right = smooth_L_Left_Right;
		L_Up_Down = smooth_L_Up_Down;
		Up_Down = smooth_Up_Down;
		R_Left_Right = smooth_R_Left_Right;
		R_Up_Down = smooth_R_Up_Down;
		float updown = 0f;
		float forward = 0f;
		float leftright = 0f;		
		// Translate uses the root's local axes; vertical moves at half rate, and with defaults
		// full deflection moves 3 units per second forward or sideways.
		updown += -Up_Down * movement_speed * 10 * Time.deltaTime * speed * 0.5f;
		forward = -L_Up_Down * movement_speed * 10 * Time.deltaTime * speed;
		leftright = L_Left_Right * movement_speed * 10 * Time.deltaTime * speed;
		transform.parent.parent.Translate (new Vector3 (leftright, updown, forward));
		// Pitch goes on the middle object and yaw on the root, so yaw turns about the root's up
		// axis; full deflection turns 200 × rotation_speed × speed degrees per second, 60 with
		// defaults.
		transform.parent.Rotate (new Vector3 (((R_Up_Down) / 50) * rotation_speed * 10000f * Time.deltaTime * speed, 0f, 0f));
		transform.parent.parent.Rotate (new Vector3 (0f, ((R_Left_Right) / 50) * rotation_speed * 10000f * Time.deltaTime * speed, 0f));
	}
	void register (string button, bool pressed) {
		// Example: held for three frames and then released gives 1, 2, 2, 3, and 0 on the next
		// frame up.
		int change = (int)controller [button];
		if (pressed) {
			if (change == 1 || change == 2)
				controller [button] = 2;
			else
				controller [button] = 1;
		} else {
			if (change == 2 || change == 1)
				controller [button] = 3;
			else
				controller [button] = 0;
		}
	}
	void register_buttons () {
		register ("A", Input.GetButton ("A"));
		register ("B", Input.GetButton ("B"));
		register ("Y", Input.GetButton ("Y"));
		register ("X", Input.GetButton ("X"));
		register ("START", Input.GetButton ("START"));
	}
	void check_buttons () {
		int A = getbutton ("A");
		int B = getbutton ("B");
		int START = getbutton ("START");
		// The first matching branch wins, so one press makes one transition; A stops a recording,
		// and A or B resumes a paused one.
		if (A == 1 && State == -1) {
			//Start Recording
			print ("Start Recording");
			overallRecordTime = 0;
			recording = new ArrayList ();
			State = 1;
		} else if (A == 1 && State == 1) {
			print ("Stop");
			ArrayList finalFrame;
			finalFrame = new ArrayList ();
			// The stop press appends a final sample with the current pose and time and stores that
			// time as the path total.
			finalFrame.Add (transform.parent.parent.rotation);
			finalFrame.Add (transform.parent.rotation);
			finalFrame.Add (transform.parent.parent.position);
			finalFrame.Add (overallRecordTime);
			Camera3DPath c3dp = GetComponent <Camera3DPath> ();
			c3dp.totalTime = overallRecordTime;
			recording.Add (finalFrame);
			State = -1;
		} else if (B == 1 && State == 1) {
			//Pause Recording
			print ("Pause");
			// Movement still runs while paused but no time is recorded, so a move made during the
			// pause plays back over a single sample interval.
			State = 2;
		} else if (B == 1 && State == 2) {
			//Continue Recording
			print ("Continue Recording");
			State = 1;
		} else if (A == 1 && State == 2) {
			//Continue Recording
			print ("Continue Recording");
			State = 1;
		} else if (START == 1 && State == -1 && recording.Count > 0) {
			print ("Playback");
			deltaTime = Time.time;
			State = 3;
			frame = 0;
		}
	}
	void playback () {
		// Same stepping as CameraAnimation's playback, reading the list; after the last segment
		// frame goes to 0, is then incremented to 1, and State returns to -1.
		if (Time.time - deltaTime >= overallOffset || frame == 0) {
			if (frame == 0) {
				targetRot1 = (Quaternion)((ArrayList)recording [frame])[0];
				targetRot2 = (Quaternion)((ArrayList)recording [frame])[1];
				targetPosition = (Vector3)((ArrayList)recording [frame])[2];
				overallOffset = (float)((ArrayList)recording [frame])[3] / playback_speed;
				previousTargetRot1 = targetRot1;
				previousTargetRot2 = targetRot2;
				previousTargetPosition = targetPosition;
				previousTime = 0;
			}else if (frame < recording.Count) {
				targetRot1 = (Quaternion)((ArrayList)recording [frame])[0];
				targetRot2 = (Quaternion)((ArrayList)recording [frame])[1];
				targetPosition = (Vector3)((ArrayList)recording [frame])[2];
				overallOffset = (float)((ArrayList)recording [frame])[3] / playback_speed;
				previousTargetRot1 = (Quaternion)((ArrayList)recording [frame - 1])[0];
				previousTargetRot2 = (Quaternion)((ArrayList)recording [frame - 1])[1];
				previousTargetPosition = (Vector3)((ArrayList)recording [frame - 1])[2];
				previousTime = (float)((ArrayList)recording [frame - 1])[3] / playback_speed;
			} else {
				print ("Done Playback");
				frame = 0;
				State = -1;
			}
			frame++;
		}
		f = (Time.time - deltaTime - previousTime) / (overallOffset - previousTime);
		transform.parent.parent.rotation = Quaternion.Lerp (previousTargetRot1, targetRot1, f);
		transform.parent.rotation = Quaternion.Lerp (previousTargetRot2, targetRot2, f);
		transform.parent.parent.position = Vector3.Lerp (previousTargetPosition, targetPosition, f);
	}
}
