/*
 * Plays a clip on the Animation component by setting its time by hand every frame instead of
 * letting it advance on its own. play records the clip name and its length. Update then moves the
 * elapsed time forward, or forward then back when ping-pong is on, using scaled or unscaled time,
 * and raises animationDone at each end. loop and clampForever decide what happens once an end is
 * reached.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {
	//Animation Play Variables
    public string animationName = string.Empty;
    public float speed = 1.0f;
    public bool loop;
    public bool clampForever;
    public bool pingPong;
    public bool playOnStart;
    /// <summary>
    /// True while ping-pong is running backward toward zero.
    /// </summary>
    private bool ponged;
    public bool timeScaled;
    public bool animationDone;
    public bool randomFrame;
    public Animation animationComp;
    //Control Delta Time
    private float delta;
    /// <summary>
    /// Length of the current clip, taken in play; it is the forward end point.
    /// </summary>
    private float delay;
	
	void Start () {
        animationComp = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
        // Handled in Update rather than Start, so animationComp, set in Start, is ready; the flag
        // is cleared so this runs once.
        if(playOnStart){
            playOnStart = false;
            float frameTimeSeconds = 0;
            if(randomFrame){
                // Random start time between zero and the length of the state named after this
                // GameObject.
                frameTimeSeconds = Random.Range(0f, animationComp[gameObject.name].length);
            }
            play(animationName, frameTimeSeconds);
        }
        if (pingPong)
        {
            if (ponged)
            {
                if (timeScaled)
                {
                    delta -= Time.deltaTime;
                }
                else
                {
                    delta -= Time.unscaledDeltaTime;
                }
                animationComp[animationName].time = delta;
                // Backward end: delta 0.05 minus a 0.1 s frame gives -0.05, which ends the pong;
                // clampForever or loop pin it to 0, otherwise the small negative value stays as
                // the start of the next forward run.
                if (delta <= 0)
                {
                    ponged = false;
                    animationDone = true;
                    if (clampForever)
                    {
                        delta = 0;
                    }
                    if (loop)
                    {
                        delta = 0;
                    }
                }
            }
            else
            {
                if (timeScaled)
                {
                    delta += Time.deltaTime;
                }
                else
                {
                    delta += Time.unscaledDeltaTime;
                }
                animationComp[animationName].time = delta;
                // Forward end in ping-pong: for a 2 s clip stepped by 0.5 s, delta reaches 2.0 on
                // the fourth frame, the direction flips, and the following frames run it back
                // toward 0.
                if (delta >= delay)
                {
                    ponged = true;
                    animationDone = true;
                    if (clampForever)
                    {
                        delta = delay;
                    }
                    if (loop)
                    {
                        delta = delay;
                    }
                }
            }
        }
        else
        {
            if (timeScaled)
            {
                delta += Time.deltaTime;
            }
            else
            {
                delta += Time.unscaledDeltaTime;
            }
            animationComp[animationName].time = delta;
            // Without ping-pong, reaching the end marks the clip done; with neither clampForever
            // nor loop, delta keeps growing and the time is set past the clip's end.
            if (delta >= delay)
            {
                animationDone = true;
                if (clampForever)
                {
                    delta = delay;
                }
                if (loop)
                {
                    delta = 0;
                    // Looping restarts through play, which also resets animationDone to false.
                    play(gameObject.name, delta);
                }
            }
        }
	}

    /// <summary>
    /// Looks up the Animation component again when Start has not run yet, so play can be called
    /// before this object starts.
    /// </summary>
    public void play(string name, float frameTimeSeconds){
        if(!animationComp){
            animationComp = GetComponent<Animation>();
        }
        animationName = name;
        delay = animationComp[name].length;
        delta = frameTimeSeconds;
        animationComp[name].time = delta;
        animationComp.Play(name);
        animationDone = false;
    }

}
