using UnityEngine;

public class RotateObject : MonoBehaviour {
    public float speed = 1f;
    public bool timeScaled;
    public Vector3 direction;
    public bool super;
    private float newSpeed;
    void LateUpdate () {
        // At multiplier 4, super objects ease toward four times speed; otherwise everything eases
        // back toward speed.
        if (ComboBarControl.comboBarControl.multiplier == 4 && super) {
            newSpeed = Mathf.Lerp(newSpeed, speed * 4f, Time.deltaTime*10f);
        } else
        newSpeed = Mathf.Lerp(newSpeed, speed, Time.deltaTime*10f);
        if(timeScaled){
            transform.Rotate(direction*Time.deltaTime*newSpeed);
        } else {
            transform.Rotate(direction*Time.unscaledDeltaTime*newSpeed);
        }
    }
}
