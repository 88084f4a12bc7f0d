/*
 * Replays the keyframes of the Camera3DPath on the same GameObject by moving a two-level rig built
 * at Start. The root object takes the rot1 and pos keys and the middle object the rot2 keys, while
 * the camera sits at zero beneath them. FixedUpdate calls playback while frame is not -1; playback
 * advances frame each time the elapsed time passes the current key's time. stop sets frame to -1,
 * after which looping calls play again.
 */
using System;
using System.Collections;
using UnityEngine;
public class CameraAnimation : MonoBehaviour {
    private ArrayList recording = new ArrayList();
    public int cameraAnimationID;
    public float playback_speed = 1f;
    public bool loop = true;
    private int frame;
    private float total_time;
    private Transform parent_parent;
    private Transform parent;
    private float deltaTime;
    private Quaternion targetRot1;
    private Quaternion targetRot2;
    private Vector3 targetPosition;
    private Quaternion previousTargetRot1;
    private Quaternion previousTargetRot2;
    private Vector3 previousTargetPosition;
    private float overallOffset;
    private float previousTime;
    private float f;
    public bool playOnStart;
    private Camera3DPath c3dp;
    void Start ()
	{
        c3dp = GetComponent<Camera3DPath> ();
        createParents ();
        if (playOnStart) {
            play (0);
            if(!loop) { }
        } else {
            enabled = false;
        }
    }
    void createParents () {
        Transform oldParent = transform.parent;
        parent_parent = new GameObject ().transform;
        parent = new GameObject ().transform;
        parent_parent.name = "Cinematic Camera Root";
        parent.name = "Cinematic Camera Parent";
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.Euler (Vector3.zero);
        transform.parent = parent;
        parent.parent = parent_parent;
        // After the reparenting the camera's root is the new root object, so the whole rig hangs
        // where the camera used to.
        transform.root.SetParent (oldParent);
    }
    void FixedUpdate ()
    {
        if(frame != -1) {
            playback ();
        }
        if(loop && frame == -1) {
            play (0);
        }
    }
    public void play (int ID) {
        enabled = true;
        // Start timestamp; every key time is measured from it.
        deltaTime = Time.time;
        recording = new ArrayList ();
        // One entry per keyframe; only its Count is read, to end playback.
        for(int a = 0; a < GetComponent <Camera3DPath>().time.Length; a++) {
            recording.Add (0);
        }
        frame = 0;
        total_time = GetComponent <Camera3DPath> ().totalTime;
    }
    void playback () {
        if ((total_time - overallOffset) < 2f) {
            if (recording.Count > 0 && !loop) {  }               
        }
        if(Time.time - deltaTime >= overallOffset || frame == 0) {
            if(frame == 0) {
                targetRot1 = c3dp.rot1 [frame];
                targetRot2 = c3dp.rot2 [frame];
                targetPosition = c3dp.pos [frame];
                overallOffset = c3dp.time [frame] / playback_speed;
                // On the first key previous equals target, so the pose holds at key 0 until its
                // time passes.
                previousTargetRot1 = targetRot1;
                previousTargetRot2 = targetRot2;
                previousTargetPosition = targetPosition;
                previousTime = 0f;
            } else if(frame < recording.Count) {
                targetRot1 = c3dp.rot1 [frame];
                targetRot2 = c3dp.rot2 [frame];
                targetPosition = c3dp.pos [frame];
                overallOffset = c3dp.time [frame] / playback_speed;
                previousTargetRot1 = c3dp.rot1 [frame - 1];
                previousTargetRot2 = c3dp.rot2 [frame - 1];
                previousTargetPosition = c3dp.pos [frame - 1];
                previousTime = c3dp.time [frame - 1] / playback_speed;
            } else {
                print ("Done Playback");
                stop ();
            }
            // After stop, frame stays -1 so FixedUpdate stops calling playback.
            if (frame != -1) {
                frame++;
            }
        }
        // f is the elapsed fraction of the current segment. Example: key times 0.5 and 1.0 at
        // playback_speed 2 give a segment from 0.25 to 0.5 s, so at 0.375 s f is 0.5; Lerp clamps
        // f to 0..1.
        f = (Time.time - deltaTime - previousTime) / (overallOffset - previousTime);
        transform.parent.parent.rotation = Quaternion.Lerp (previousTargetRot1, targetRot1, f);
        transform.parent.rotation = Quaternion.Lerp (previousTargetRot2, targetRot2, f);
        transform.parent.parent.position = Vector3.Lerp (previousTargetPosition, targetPosition, f);
    }
    public void stop () {
        frame = -1;
        if(!loop)
            recording = new ArrayList ();
    }
}
