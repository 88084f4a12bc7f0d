// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Objects: Object, GameObject, Component, Behaviour, MonoBehaviour and the deep copy behind
// Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject || original is Component) return Cloner.Copy(original);
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            // A Transform is skipped without a word in this stub; Unity also refuses to destroy
            // it, but logs an error.
            if (Dead(obj) || obj is Transform) return;
            Loop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null) go.transform.root.gameObject.keepOnLoad = true;
        }

        // Components of the type on objects that are active in the hierarchy.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Loop.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComp;
        internal bool activeFlag = true;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Loop.objects.Add(this);
            if (withTransform) AddComponent(typeof(Transform));
        }

        public Transform transform => transformComp;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag that
        /// is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transformComp; t is not null; t = t.parentT)
                    if (!t.go.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeFlag) return;
            activeFlag = value;
            Loop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && transformComp is not null)
                return transformComp as RectTransform ?? transformComp.MakeRect();
            if (typeof(Transform).IsAssignableFrom(type) && transformComp is not null) return transformComp;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Transform t) transformComp = t;
            Loop.Register(c);
            if (c is Behaviour b) Loop.UpdateState(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found) return found;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (var go in Loop.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transformComp;
        public override string name { get => go is null ? base.name : go.name; set { if (go is null) base.name = value; else go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);

        // Calls the parameterless method of that name on every script of the object.
        public void SendMessage(string methodName)
        {
            // When no script has the method, nothing happens in this stub, whereas Unity's default
            // option logs an error for a message with no receiver.
            foreach (var c in go.components.ToArray())
            {
                if (c is not MonoBehaviour mb || c.destroyed) continue;
                var m = Loop.FindMethod(c.GetType(), methodName);
                if (m is not null) Loop.Invoke(m, mb);
            }
        }

        // Hook for engine components whose state needs more than a field copy.
        internal virtual void AfterCopy(Component source) { }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        [NoCopy] internal bool awoken, running, started;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Loop.UpdateState(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && go is not null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NoCopy] internal Action[] messages;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Loop.FindMethod(GetType(), methodName)
                ?? throw new ArgumentException("Coroutine '" + methodName + "' not found on " + GetType().Name);
            return StartCoroutine((IEnumerator)Loop.Invoke(m, this));
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    // Marks engine fields that Instantiate must not copy (links it rebuilds itself).
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCopyAttribute : Attribute { }

    // Deep copy of a GameObject hierarchy for Instantiate.
    internal sealed class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        readonly List<Component> sources = new List<Component>();
        readonly List<GameObject> made = new List<GameObject>();

        internal static Object Copy(Object original)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var cloner = new Cloner();
            var root = cloner.CopyTree(src, null);
            root.name = src.name + "(Clone)";
            foreach (var s in cloner.sources)
            {
                var d = (Component)cloner.map[s];
                foreach (var f in Fields(s.GetType())) f.SetValue(d, cloner.Remap(f.GetValue(s)));
                d.AfterCopy(s);
            }
            foreach (var go in cloner.made) Loop.RefreshObject(go);
            return cloner.map[original];
        }

        GameObject CopyTree(GameObject src, Transform parent)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, activeFlag = src.activeFlag };
            map[src] = go;
            made.Add(go);
            foreach (var c in src.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                if (copy is Transform t) go.transformComp = t;
                map[c] = copy;
                sources.Add(c);
                Loop.Register(copy);
            }
            go.transformComp.parentT = parent;
            parent?.children.Add(go.transformComp);
            foreach (var child in src.transformComp.children) CopyTree(child.go, go.transformComp);
            return go;
        }

        // Engine components copy all their state; scripts copy the fields Unity would serialise.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            var engine = typeof(Object).Assembly;
            for (var k = type; k != typeof(Component); k = k.BaseType)
            {
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NoCopyAttribute), false)) continue;
                    // Only public fields of scripts are copied here. Unity would also copy private
                    // fields marked SerializeField and skip public fields marked NonSerialized;
                    // this stub does neither.
                    if (k.Assembly == engine || (f.IsPublic && !f.IsInitOnly && Serialisable(f.FieldType))) list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        // Like Unity, non-generic collections, dictionaries, delegates and plain object fields are
        // not copied: the copy keeps what its own field initialiser made.
        static bool Serialisable(Type t)
        {
            if (t == typeof(object) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return true;
            return !typeof(ICollection).IsAssignableFrom(t);
        }

        object Remap(object v)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e:
                    return e.CopyWith(RemapDelegate);
                case AnimationCurve curve:
                    return new AnimationCurve(curve.keys);
                case Array a:
                    var na = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i)), i);
                    return na;
                case IList list when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) nl.Add(Remap(item));
                    return nl;
                // An instance of a plain class in a field goes to the copy as the same instance,
                // so the original and the copy share it. Unity gives the copy its own instance of
                // a serialisable class.
                default:
                    return v;
            }
        }

        // A listener whose target is inside the copied hierarchy is rebuilt on the copy.
        Delegate RemapDelegate(Delegate d)
        {
            Delegate result = null;
            foreach (var one in d.GetInvocationList())
            {
                var mapped = one.Target is Object o && map.TryGetValue(o, out var m)
                    ? Delegate.CreateDelegate(one.GetType(), m, one.Method)
                    : one;
                result = Delegate.Combine(result, mapped);
            }
            return result;
        }
    }
}
