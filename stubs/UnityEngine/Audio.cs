// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Audio: clips and sources that play with the frames (nothing is heard).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying => playing;

        // Starts from 0, or resumes after Pause. Without a clip nothing plays.
        public void Play()
        {
            if (clip == null)
            {
                Stop();
                return;
            }
            if (!paused) time = 0f;
            paused = false;
            playing = true;
        }

        public void Pause()
        {
            if (!playing) return;
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
        }

        // Run by the loop once a frame: a source that does not loop stops at the clip's end.
        internal void Advance(float dt)
        {
            if (!playing) return;
            if (clip == null)
            {
                Stop();
                return;
            }
            time += dt;
            float length = clip.length;
            if (time < length) return;
            if (loop && length > 0f) time %= length;
            else Stop();
        }
    }
}
