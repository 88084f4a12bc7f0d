/*
 * Mirrors dance moves onto three AnimationControl components by calling PlayAnim on each with the
 * same clip name and arguments; the static instance is set in Start.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
    public static PlayerControl playerControl;
    public AnimationControl animationControl;
    public AnimationControl animationControl2;
    public AnimationControl animationControl3;

    void Start () {
        playerControl = this;
    }

    void Update () {
    
    }

    public void playAnimation(int num){
        // The clip name for all three comes from animationControl2's animationNames, so num must
        // be a valid index in that list.
        animationControl.PlayAnim(animationControl2.animationNames[num], 1f, 0.2f,false,0f,false);
        animationControl2.PlayAnim(animationControl2.animationNames[num], 1f, 0.2f,false,0f,false);
        animationControl3.PlayAnim(animationControl2.animationNames[num], 1f, 0.2f,false,0f,false);
    }

    public void playAnimationPingPong(int num){
        // Here the names come from the first controller's list, and the last argument is true
        // instead of false.
        animationControl.PlayAnim(animationControl.animationNames[num], 1f, 0.2f,false,0f,true);
        animationControl2.PlayAnim(animationControl.animationNames[num], 1f, 0.2f,false,0f,true);
        animationControl3.PlayAnim(animationControl.animationNames[num], 1f, 0.2f,false,0f,true);
    }

    public void playPose(string animationName){
        // Poses differ from moves by passing true and 1f as the fourth and fifth arguments.
        animationControl.PlayAnim(animationName, 1f, 0.2f, true, 1f,false);
        animationControl2.PlayAnim(animationName, 1f, 0.2f, true, 1f,false);
        animationControl3.PlayAnim(animationName, 1f, 0.2f, true, 1f,false);
    }

}
