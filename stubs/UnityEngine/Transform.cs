// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, local/world position, rotation, scale, rect layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public partial class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition = Vector3.zero;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        internal void CopyFrom(Transform o)
        {
            _parent = o._parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(o)] = this;
            _children.AddRange(o._children);
            foreach (var c in _children) c._parent = this;
            localPosition = o.localPosition; _localRotation = o._localRotation; _localScale = o._localScale;
        }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
        /// <summary>
        /// A root transform gives 0 here, while Unity gives its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent._children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is here, while Unity moves it among the scene's
            // root objects.
            if (_parent == null) return;
            var list = _parent._children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t._parent) if (t == p) return true;
            return false;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // Nothing here stops a transform from becoming the child of one of its own
            // descendants, which Unity refuses with an error; here it would make a parent loop
            // that root, lossyScale and IsChildOf never finish walking.
            if (p == _parent) return;
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (_parent != null) _parent._children.Remove(this); else Engine.RemoveRoot(go);
            _parent = p;
            if (p != null) p._children.Add(this); else if (!go._isAsset) Engine.AddRoot(go);
            if (p != null && !p.gameObject._isAsset && go._isAsset) Engine.Adopt(go);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive) Engine.PropagateActive(go, nowActive);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t._children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }


        public virtual Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }
        Vector3? _euler;
        public Vector3 localEulerAngles
        {
            get => _euler.HasValue && Quaternion.Euler(_euler.Value) == _localRotation ? _euler.Value : _localRotation.eulerAngles;
            set { _euler = value; _localRotation = Quaternion.Euler(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(localPosition, _localRotation, _localScale);
                return _parent == null ? m : _parent.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.localToWorldMatrix.MultiplyPoint3x4(localPosition);
            set => localPosition = _parent == null ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale
        {
            get
            {
                var s = _localScale;
                // Scale is multiplied axis by axis, ignoring every parent's rotation, whereas
                // Unity derives lossyScale from the rotated world matrix, so the two differ once a
                // rotated transform sits under a non-uniformly scaled parent.
                for (var t = _parent; t != null; t = t._parent) s = new Vector3(s.x * t._localScale.x, s.y * t._localScale.y, s.z * t._localScale.z);
                return s;
            }
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 InverseTransformVector(Vector3 v) => worldToLocalMatrix.MultiplyVector(v);


        public new T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return default;
            var c = gameObject.GetComponent<T>();
            if (c != null) return c;
            foreach (var child in _children)
            {
                var r = child.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }

        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            list.AddRange(gameObject.GetComponents<T>());
            foreach (var child in _children) child.Collect(list, includeInactive);
        }
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 _pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        Vector2 ParentSize => _parent is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 ParentMin => _parent is RectTransform p ? p.rect.min : Vector2.zero;

        /// <summary>Where the pivot sits, in the parent's local space, when anchoredPosition is zero.</summary>
        Vector2 AnchorReference
        {
            get
            {
                var size = ParentSize;
                var a = _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot);
                return ParentMin + Vector2.Scale(size, a);
            }
        }

        public Vector2 anchorMin { get => _anchorMin; set => SetKeepingPosition(() => _anchorMin = value); }
        public Vector2 anchorMax { get => _anchorMax; set => SetKeepingPosition(() => _anchorMax = value); }
        public Vector2 pivot { get => _pivot; set => SetKeepingPosition(() => _pivot = value); }

        void SetKeepingPosition(Action change)
        {
            var ap = anchoredPosition;
            change();
            anchoredPosition = ap;
        }

        Vector2 _anchored;
        float _z;

        public Vector2 anchoredPosition { get => _anchored; set => _anchored = value; }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(_anchored.x, _anchored.y, _z);
            set { _anchored = value; _z = value.z; }
        }

        public override Vector3 localPosition
        {
            get { var r = AnchorReference + _anchored; return new Vector3(r.x, r.y, _z); }
            set { _anchored = (Vector2)value - AnchorReference; _z = value.z; }
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentSize, _anchorMax - _anchorMin) + sizeDelta;
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, _pivot);
            set
            {
                var off = value - offsetMin;
                sizeDelta -= off;
                anchoredPosition += Vector2.Scale(off, Vector2.one - _pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - _pivot);
            set
            {
                var off = value - offsetMax;
                sizeDelta += off;
                anchoredPosition += Vector2.Scale(off, _pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var parent = Vector2.Scale(ParentSize, _anchorMax - _anchorMin);
            var ap = anchoredPosition;
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size - parent.x, sizeDelta.y) : new Vector2(sizeDelta.x, size - parent.y);
            anchoredPosition = ap;
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            var m = localToWorldMatrix;
            corners[0] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin));
            corners[1] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMax));
            corners[2] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax));
            corners[3] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMin));
        }
    }
}
