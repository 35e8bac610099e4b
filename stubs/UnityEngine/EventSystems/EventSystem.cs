// Stand-in for UnityEngine.EventSystems' UIBehaviour and EventSystem (current, the graphic raycast under a screen point).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: the lifecycle messages as overridable methods.</summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public partial class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        public static EventSystem current { get => _current ? _current : null; set => _current = value; }

        public int pixelDragThreshold = 10;

        /// <summary>The mouse pointer's state between feeds (see PointerInput).</summary>
        [NonSerialized] internal PointerEventData _mouse;

        protected override void OnEnable() { base.OnEnable(); if (current == null) _current = this; }
        protected override void OnDisable() { if (_current == this) _current = null; base.OnDisable(); }

        /// <summary>The current EventSystem, made on an object of its own when the scene has none.</summary>
        internal static EventSystem Ensure()
        {
            if (current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
            return current;
        }

        /// <summary>The raycast, optionally only among the graphics at or below one object, and optionally without
        /// the point having to fall inside their rects.</summary>
        internal static List<RaycastResult> Raycast(Vector2 point, Transform within, bool mustContain)
        {
            var depth = new Dictionary<GameObject, int>();
            foreach (var go in Engine.SceneObjects()) depth[go] = depth.Count;
            var hits = new List<RaycastResult>();
            foreach (var g in Graphic.Live())
            {
                if (!g.IsRaycastable() || within != null && !g.transform.IsChildOf(within) || !depth.TryGetValue(g.gameObject, out var d)) continue;
                var rt = g.rectTransform;
                if (mustContain && !RectTransformUtility.RectangleContainsScreenPoint(rt, point, null)) continue;
                hits.Add(new RaycastResult { gameObject = g.gameObject, sortingOrder = Canvas.SortingOrderOf(g.transform), depth = d });
            }
            return hits.OrderByDescending(h => h.sortingOrder).ThenByDescending(h => h.depth).ToList();
        }
    }
}
