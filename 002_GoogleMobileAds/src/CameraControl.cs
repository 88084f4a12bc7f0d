/*
 * Switches between a motion camera and a static camera to match a UI Toggle; Start stores the
 * instance so other code can call toggle.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraControl : MonoBehaviour {
    public static CameraControl cameraControl;
    public Transform motionCamera, staticCamera;
    public Toggle motionEnabled;
    void Start () {
		cameraControl = this;
    }
    void Update () {
	}
    public void toggle () {
        if(motionEnabled.isOn) {
            motionCamera.gameObject.SetActive (true);
            staticCamera.gameObject.SetActive (false);
        } else {
            motionCamera.gameObject.SetActive (false);
            staticCamera.gameObject.SetActive (true);
        }
    }
}
