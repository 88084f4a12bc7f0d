/*
 * Plays its clip once through PlaySFX and then disables itself: in Start when playOnStart is set,
 * otherwise on the second Update, one frame after the first.
 */
using UnityEngine;

public class PlayTCISFX : MonoBehaviour {
    public AudioClip sfx;
    public bool playOnStart;
    private bool firstFrame;
    
	void Start () {
	    if(playOnStart){
            playSound();
        }
	}
	
	void Update () {
        if(firstFrame && !playOnStart){
            playSound();
        }else {
            firstFrame = true;
        }
	}

    private void playSound () {
        PlaySFX.playSFX.PlayAudioClip(sfx,false,transform,false);
        this.enabled = false;
    }

}
