/*
 * Steps a RawImage's uvRect through an x by y sprite-sheet grid to animate it. Update adds up time
 * and calls Tick every tickrate / speed seconds. Tick advances column frame_x, wraps rows and
 * restarts after maxFrames. With once set, frames advance only after play() clears done. done is
 * set again when the frame counter reaches x - 1.
 */
using UnityEngine;
using UnityEngine.UI; //for Unity UI elements

public class UIAnimatedTexture : MonoBehaviour
{

    public float x = 1;
    public float y = 1;
    private float tickrate = 0.04f;
    public float speed = 1;
    private float delay;
    public bool done = true;
    private float frame_x;
    private float frame_y;
    public int maxFrames;
    public bool randomFrame;
    private int frame;
    public bool once;

    void Start()
    {
        if (randomFrame)
        {
            frame_x = Random.Range(0, Mathf.RoundToInt(x));
            frame_y = Random.Range(0, Mathf.RoundToInt(y));
            frame = Mathf.RoundToInt(frame_x) + Mathf.RoundToInt(x) * Mathf.RoundToInt(frame_y) + 1;
        }
        else
        {
            frame_y = 0;
            frame_x = -1;
            // frame starts at x * y + 1, so when maxFrames is no greater than that, the first Tick
            // resets to column 0 of row 0.
            frame = Mathf.RoundToInt(x * y) + 1;
            float sizex = 1 / x;
            float sizey = 1 / y;
            GetComponent<RawImage>().uvRect = new Rect(1, 0, sizex, sizey);
        }
    }

    void Update()
    {
        delay += Time.deltaTime;
        // With tickrate 0.04 and speed 1 that is 25 ticks per second; speed 2 gives 50. Time past
        // the threshold is dropped when delay resets.
        if (delay >= tickrate / speed)
        {
            delay = 0;
            Tick();
        }
    }

    void Tick()
    {
        if (!done && once || !once)
        {
            float sizex = 1 / x;
            float sizey = 1 / y;

            if (frame_x == x - 1)
            {
                frame_x = -1;
                frame_y += 1;
            }
            if (frame_y == y)
            {
                frame_y = 0;
                frame_x = -1;
            }
            if (frame >= maxFrames)
            {
                frame_y = 0;
                frame_x = -1;
                frame = 0;
            }
            if (frame == x - 1)
            {
                done = true;
            }
            frame_x++;
            // The v offset is 1 - row * sizey, and row 0, which would give 1, is mapped to 0. For
            // y = 4, rows 0 to 3 give v = 0, 0.75, 0.5, 0.25.
            float uvY = 1 - (frame_y) * sizey;
            if (uvY == 1)
            {
                uvY = 0;
            }
            GetComponent<RawImage>().uvRect = new Rect(frame_x * sizex, uvY, sizex, sizey);
            frame += 1;
        }
    }

    /// <summary>
    /// frame_x starts at the last column, so the next Tick wraps it and shows column 0 of row 1, or
    /// of row 0 when y is 1.
    /// </summary>
    public void play()
    {
        done = false;
        frame_y = 0;
        frame_x = x - 1;
        frame = Mathf.RoundToInt(x);
    }
}
