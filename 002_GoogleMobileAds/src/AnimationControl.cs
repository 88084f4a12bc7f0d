/*
 * Plays a looping base dance on layer 0 and timed one-shot moves on layer 1 of the legacy
 * Animation component. Start fills animationNames from the component's clips. After that, Update
 * crossfades to animationNames[state] whenever state changes. PlayAnim starts a move and sets
 * animationLength. Update adds frame time until that length is reached, then clears the move and
 * replays the base loop. The static animationControl points to the most recently started instance.
 */
using UnityEngine;
using System.Collections;

public class AnimationControl : MonoBehaviour
{
	public static AnimationControl animationControl;
	public string[] animationNames;
	string animation_name = string.Empty;
	public int state = 12;
	int previousState = -1;
	public float speed = 1.0f;
	public float blend = 0.1F;
	public bool playingAnimation;
	public float animationTime;
	public float animationLength;
	Animation characterAnimation;
	public string currentAnimation = "NA";
	public string currentLoopAnimation = "NA";
	public Hashtable playedAnimations = new Hashtable();
	public bool pingPong;

	// Use this for initialization
	void Start ()
	{
		animationControl = this;
		characterAnimation = GetComponent<Animation> ();
		int animCount=characterAnimation.GetClipCount();
		animationNames = new string [(animCount)];
		int animCounter = 0;
		foreach (AnimationState stateAnim in characterAnimation)
		{
			animationNames.SetValue(stateAnim.name,animCounter);
			animCounter ++;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(playingAnimation){
			animationTime+=Time.deltaTime;
			// When the move ends, previousState is set to -1, which makes the state check below
			// succeed in this same frame and crossfade back to the base loop.
			if(animationTime>=animationLength){
				animationTime=0;
				playingAnimation=false;
				// Clears the PingPong or ClampForever mode so the finished clip stops rather than
				// repeating or holding its last frame.
				characterAnimation[currentAnimation].wrapMode = WrapMode.Once;
				previousState = -1;
				currentAnimation="NA";
				pingPong=false;
			}
		}
		animation_name = animationNames [state];
		if (previousState != state) {
			previousState = state;
			characterAnimation [animation_name].layer = 0;
			characterAnimation [animation_name].speed = speed;
			characterAnimation [animation_name].wrapMode = WrapMode.Loop;
			characterAnimation.CrossFade (animation_name,blend);
			currentLoopAnimation=animation_name;
		}
	}

	public void PlayAnim(string name,float customSpeed,float blendChosen,bool customLength,float length, bool pingPongTemp){
		if(!characterAnimation){
			characterAnimation=GetComponent<Animation>();
		}
		pingPong=pingPongTemp;
		characterAnimation [name].layer = 1;
		characterAnimation [name].speed = customSpeed;
		characterAnimation [name].time=0;
		if(pingPong){
			characterAnimation[name].wrapMode=WrapMode.PingPong;
		}else{
			characterAnimation[name].wrapMode=WrapMode.Once;
		}
		animationTime = 0;
		// With a custom length the clip holds its last frame (ClampForever) until the timer in
		// Update ends it.
		if (customLength) {
			animationLength = length;
			characterAnimation[name].wrapMode=WrapMode.ClampForever;
		}else if(pingPong){
			// A ping-pong pass plays forward and back. For example, a 1.5 s clip at speed 0.5
			// lasts 1.5*2/0.5 = 6 s.
			animationLength = characterAnimation[name].length*2f/customSpeed;
		}else{
			animationLength = characterAnimation[name].length/customSpeed;
		}
		currentAnimation = name;
		characterAnimation.CrossFade(name,blendChosen);
		playingAnimation = true;
		// Counts how many times each clip name has been played. Values are boxed ints, so they are
		// cast before incrementing.
		if (playedAnimations.Contains(name)) {
			playedAnimations[name]=(int)playedAnimations[name]+1;
		}else{
			playedAnimations[name]=1;
		}
	}

	/// <summary>
	/// Restarts the named clip as the base loop without touching state or previousState. Update
	/// will replace it the next time state changes.
	/// </summary>
	public void resetDance(string name){
		if(!characterAnimation){
			characterAnimation=GetComponent<Animation>();
		}
		characterAnimation.Stop();
		animation_name = name;
		characterAnimation [animation_name].layer = 0;
		characterAnimation [animation_name].speed = speed;
		characterAnimation [animation_name].wrapMode = WrapMode.Loop;
		characterAnimation.CrossFade (animation_name,blend);

		currentLoopAnimation=animation_name;

	}
}
