// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. The frame loop, the life cycle of behaviours, deferred destroys, coroutines, scene loading,
// Time, Application and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Loop
    {
        internal const float Dt = 1f / 60f;
        internal const int AwakeMsg = 0, OnEnableMsg = 1, OnDisableMsg = 2, StartMsg = 3,
            FixedUpdateMsg = 4, UpdateMsg = 5, LateUpdateMsg = 6, OnGUIMsg = 7;
        static readonly string[] messageNames =
            { "Awake", "OnEnable", "OnDisable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<AudioSource> audioSources = new List<AudioSource>();
        static readonly List<Animation> animations = new List<Animation>();
        static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static int frame, building;
        internal static string activeScene;
        static string pendingScene;
        static bool inFrame, dirty;

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int lastFrame;
            internal bool done;
        }

        internal static float time => (float)(frame / 60.0);

        internal static void Register(Component c)
        {
            switch (c)
            {
                case MonoBehaviour mb:
                    mb.messages = Bind(mb);
                    behaviours.Add(mb);
                    break;
                case AudioSource a:
                    audioSources.Add(a);
                    break;
                case Animation an:
                    animations.Add(an);
                    break;
            }
        }

        // ---- messages found by reflection, cached per type ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (var t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m is not null) return m;
            }
            return null;
        }

        static Action[] Bind(MonoBehaviour mb)
        {
            var type = mb.GetType();
            if (!messageCache.TryGetValue(type, out var infos))
            {
                infos = new MethodInfo[messageNames.Length];
                for (int i = 0; i < infos.Length; i++) infos[i] = FindMethod(type, messageNames[i]);
                messageCache[type] = infos;
            }
            var calls = new Action[infos.Length];
            for (int i = 0; i < infos.Length; i++)
            {
                var m = infos[i];
                if (m is null) continue;
                if (m.ReturnType == typeof(void)) calls[i] = (Action)m.CreateDelegate(typeof(Action), mb);
                else if (m.ReturnType == typeof(IEnumerator)) calls[i] = () => mb.StartCoroutine((IEnumerator)Invoke(m, mb));
                else calls[i] = () => Invoke(m, mb);
            }
            return calls;
        }

        // Reflection call that lets the script's own exception through.
        internal static object Invoke(MethodInfo m, object target)
        {
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e) when (e.InnerException is not null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // ---- life cycle ----

        // Awake once when first active in the hierarchy; OnEnable/OnDisable when the behaviour starts
        // or stops being enabled and active. Nothing is called while a scene builder runs.
        internal static void UpdateState(Behaviour b)
        {
            if (building > 0 || b.destroyed || b.go is null) return;
            var mb = b as MonoBehaviour;
            if (!b.awoken)
            {
                if (!b.go.activeInHierarchy) return;
                b.awoken = true;
                mb?.messages[AwakeMsg]?.Invoke();
                if (b.destroyed) return;
            }
            bool run = b.enabled && b.go.activeInHierarchy;
            if (run == b.running) return;
            b.running = run;
            mb?.messages[run ? OnEnableMsg : OnDisableMsg]?.Invoke();
        }

        internal static void RefreshObject(GameObject go)
        {
            if (building > 0 || go.destroyed) return;
            for (int i = 0; i < go.components.Count; i++)
                if (go.components[i] is Behaviour b) UpdateState(b);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (building > 0 || go is null) return;
            RefreshObject(go);
            foreach (var child in go.transformComp.children.ToArray()) RefreshTree(child.go);
        }

        // ---- one frame ----

        internal static void Step()
        {
            if (inFrame) throw new InvalidOperationException("A frame is already running.");
            inFrame = true;
            try
            {
                Input.BeginFrame();
                int n = behaviours.Count;
                for (int i = 0; i < n; i++)
                {
                    var b = behaviours[i];
                    if (!b.running || b.started) continue;
                    b.started = true;
                    b.messages[StartMsg]?.Invoke();
                }
                // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
                // times a frame to keep its fixed timestep.
                Pass(n, FixedUpdateMsg);
                Pass(n, UpdateMsg);
                RunRoutines();
                Pass(n, LateUpdateMsg);
                GUI.BeginPass();
                // OnGUI runs once per frame here, whereas Unity calls it at least twice a frame,
                // once for each GUI event such as layout and repaint.
                Pass(n, OnGUIMsg);
                GUI.EndPass();
                for (int i = 0; i < audioSources.Count; i++)
                    if (!audioSources[i].destroyed) audioSources[i].Advance(Dt);
                for (int i = 0; i < animations.Count; i++)
                    if (animations[i].isActiveAndEnabled) animations[i].Advance(Dt);
                RunDestroys();
                if (pendingScene is not null)
                {
                    var s = pendingScene;
                    pendingScene = null;
                    LoadNow(s);
                }
                AdvanceLoads();
                Prune();
            }
            finally
            {
                inFrame = false;
                frame++;
            }
        }

        static void Pass(int n, int msg)
        {
            for (int i = 0; i < n; i++)
            {
                var b = behaviours[i];
                if (b.running && b.started) b.messages[msg]?.Invoke();
            }
        }

        // ---- coroutines: every yielded value waits one frame ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body is null) throw new ArgumentNullException(nameof(body));
            var r = new Routine { owner = owner, body = body, lastFrame = inFrame ? frame : frame - 1 };
            routines.Add(r);
            if (!body.MoveNext()) r.done = true;
            return new Coroutine();
        }

        static void RunRoutines()
        {
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (r.done || r.lastFrame >= frame) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy)
                {
                    r.done = true;
                    continue;
                }
                r.lastFrame = frame;
                if (!r.body.MoveNext()) r.done = true;
            }
            routines.RemoveAll(r => r.done);
        }

        // ---- destroys ----

        internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroys.Add((obj, time + delay));

        static void RunDestroys()
        {
            float now = time + 1e-4f;
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                var (obj, due) = pendingDestroys[i];
                if (due > now) continue;
                pendingDestroys.RemoveAt(i--);
                DestroyNow(obj, true);
            }
        }

        /// <summary>
        /// Destroyed behaviours get only OnDisable. OnDestroy is never looked up, whereas Unity
        /// sends it to each destroyed script that had been awoken.
        /// </summary>
        internal static void DestroyNow(Object obj, bool callbacks)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.transformComp.parentT?.children.Remove(go.transformComp);
                    DestroyTree(go, callbacks);
                    go.transformComp.parentT = null;
                    break;
                case Component c:
                    c.go?.components.Remove(c);
                    Disable(c, callbacks);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
            dirty = true;
        }

        static void DestroyTree(GameObject go, bool callbacks)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray()) Disable(c, callbacks);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transformComp.children.ToArray()) DestroyTree(child.go, callbacks);
        }

        static void Disable(Component c, bool callbacks)
        {
            if (c is not Behaviour b || !b.running) return;
            b.running = false;
            if (callbacks) (b as MonoBehaviour)?.messages[OnDisableMsg]?.Invoke();
        }

        static void Prune()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            audioSources.RemoveAll(o => o.destroyed);
            animations.RemoveAll(o => o.destroyed);
            pendingDestroys.RemoveAll(p => p.obj.destroyed);
        }

        // ---- scenes ----

        static Action SceneBuilder(string name) =>
            name is not null && scenes.TryGetValue(name, out var build)
                ? build
                : throw new ArgumentException("Scene '" + name + "' is not registered.");

        // From the game during a frame the load waits for the end of the frame; otherwise it is at once.
        internal static void LoadScene(string name)
        {
            // A scene name that is not registered throws here, whereas Unity only logs an error
            // and loads nothing.
            SceneBuilder(name);
            if (inFrame) pendingScene = name;
            else LoadNow(name);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            SceneBuilder(name);
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        // progress rises by 0.25 a frame up to 0.9; the frame after, the scene loads.
        static void AdvanceLoads()
        {
            for (int i = 0; i < loads.Count; i++)
            {
                var op = loads[i];
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.25f);
                    continue;
                }
                loads.RemoveAt(i--);
                LoadNow(op.scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        // Unloads every root not kept by DontDestroyOnLoad, builds the scene, then wakes the objects.
        static void LoadNow(string name)
        {
            var build = SceneBuilder(name);
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transformComp.parentT is null && !go.keepOnLoad) DestroyNow(go, true);
            Prune();
            activeScene = name;
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (var go in objects.ToArray()) RefreshObject(go);
        }

        internal static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            foreach (var list in new IList[] { objects, behaviours, audioSources, animations, pendingDestroys, routines, loads })
                list.Clear();
            pendingScene = null;
            activeScene = null;
            frame = 0;
            building = 0;
            dirty = false;
            inFrame = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as exactly 1/60 s here, whereas Unity's deltaTime is the measured
        /// length of the last frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime => Loop.Dt;
        public static float unscaledDeltaTime => Loop.Dt;
        // Sum of the frames run so far.
        public static float time => Loop.time;
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Nothing is opened and the URL only goes into Host.Log, whereas Unity hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.Log.Add("Open URL: " + url);
        public static AsyncOperation LoadLevelAsync(string name) => Loop.LoadAsync(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Loop.LoadScene(sceneName);
    }
}
