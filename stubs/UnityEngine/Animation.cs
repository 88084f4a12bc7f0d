// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Legacy Animation with named states (nothing is sampled), AnimationClip, WrapMode, Animator.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        internal int order;

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float length => clip == null ? 0f : clip.length;
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }

        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    // foreach gives the states in the order their clips were added.
    public class Animation : Behaviour, IEnumerable
    {
        [NoCopy] List<AnimationState> states = new List<AnimationState>();
        int counter;

        public AnimationClip clip { get; set; }

        // null for a name that was never added.
        public AnimationState this[string name]
        {
            get
            {
                foreach (var s in states)
                    if (s.name == name) return s;
                return null;
            }
        }

        // The state shown on top: the highest layer playing, the latest started among equals.
        public string playing
        {
            get
            {
                AnimationState top = null;
                foreach (var s in states)
                    if (s.enabled && (top is null || s.layer > top.layer || (s.layer == top.layer && s.order > top.order)))
                        top = s;
                return top?.name;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            var s = this[newName];
            if (s is null) states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
        }

        public int GetClipCount() => states.Count;

        public bool Play()
        {
            if (clip == null) return false;
            foreach (var s in states)
                if (s.clip == clip) return Play(s.name);
            return false;
        }

        // Starts the state where its time stands and stops the others on its layer.
        public bool Play(string animation)
        {
            var s = this[animation];
            if (s is null) return false;
            foreach (var o in states)
            {
                if (o == s || !o.enabled || o.layer != s.layer) continue;
                o.enabled = false;
                o.time = 0f;
            }
            s.enabled = true;
            s.order = ++counter;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        public void Stop()
        {
            foreach (var s in states)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Sample() { }

        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

        // Run by the loop once a frame: a Once (or Default) state stops at its end.
        internal void Advance(float dt)
        {
            foreach (var s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if ((s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) && s.time >= s.length)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }

        internal override void AfterCopy(Component source) => states = ((Animation)source).states.ConvertAll(s => s.Copy());
    }

    public class Animator : Behaviour { }
}
