// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Transform hierarchy and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NoCopy] internal Transform parentT;
        [NoCopy] internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }

        public void SetParent(Transform p) => SetParent(p, true);

        // Children are kept in the order they were parented. Keeping the world position also keeps
        // the world rotation and (approximately, under rotated non-uniform scales) the world scale.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; t is not null; t = t.parentT)
                if (ReferenceEquals(t, this)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                localRot = p is null ? wr : Quaternion.Inverse(p.rotation) * wr;
                localScl = p is null ? ws : Divide(ws, p.lossyScale);
                position = wp;
            }
            Loop.RefreshTree(go);
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentT is null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT is null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 lossyScale => parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        // Rotates about the object's own axes.
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;

        public Transform root
        {
            get
            {
                var t = this;
                while (t.parentT is not null) t = t.parentT;
                return t;
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal Vector3 TransformPoint(Vector3 p)
        {
            var r = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT is null ? r : parentT.TransformPoint(r);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT is not null) p = parentT.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (p - localPos), localScl);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);

        // AddComponent<RectTransform>(): the RectTransform takes this Transform's place.
        internal RectTransform MakeRect()
        {
            var rt = new RectTransform { go = go, localPos = localPos, localRot = localRot, localScl = localScl };
            rt.parentT = parentT;
            if (parentT is not null) parentT.children[parentT.children.IndexOf(this)] = rt;
            rt.children = children;
            foreach (var c in children) c.parentT = rt;
            children = new List<Transform>();
            parentT = null;
            go.components[go.components.IndexOf(this)] = rt;
            go.transformComp = rt;
            destroyed = true;
            return rt;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        // The x and y of localPosition.
        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchors. This stub has no anchors, and a
            // set leaves localPosition.z unchanged.
            get => new Vector2(localPos.x, localPos.y);
            set => localPos = new Vector3(value.x, value.y, localPos.z);
        }
    }
}
