// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. UnityEvent with listeners added in code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        // For Instantiate: a new event of the same type with each listener passed through remap.
        internal UnityEventBase CopyWith(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in calls) copy.calls.Add(remap(d));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var d in calls.ToArray()) ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var d in calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
