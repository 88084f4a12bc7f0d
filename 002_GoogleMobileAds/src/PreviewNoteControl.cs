/*
 * Spins a preview note about its Z axis at speed degrees per second and destroys it after deadZone
 * seconds, counting time only while the recorder is not paused; with the defaults it turns 150
 * degrees first.
 */
using UnityEngine;
public class PreviewNoteControl : MonoBehaviour {
    public float speed = 50;
    public float deadZone = 3f;
    private float delta;

	
	// Update is called once per frame
	void Update () {
        if(!RecordGameControl.recordGameControl.paused){
            delta += Time.deltaTime;
            transform.Rotate(new Vector3(0, 0, speed*Time.deltaTime));
            if(delta > deadZone){
                Destroy(gameObject);
            }
        }
	}

}
