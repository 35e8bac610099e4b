// Stand-in for UnityEngine's Canvas, CanvasGroup, Camera, RenderMode and RectTransformUtility (screen-space UI: world = screen).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    /// <summary>A camera object; the UI stand-in needs no projection from it.</summary>
    public partial class Camera : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public partial class Canvas : Behaviour
    {
        static readonly List<Canvas> _all = new List<Canvas>();

        RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        Camera m_Camera;
        int m_SortingOrder;
        bool m_OverrideSorting;
        float m_ScaleFactor = 1f;

        public Canvas() { _all.Add(this); UiPass.Hook(); }

        public RenderMode renderMode { get => m_RenderMode; set { m_RenderMode = value; UpdateRootRect(); } }
        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
        public float scaleFactor { get => m_ScaleFactor; set { m_ScaleFactor = value; UpdateRootRect(); } }

        public bool isRootCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() is Canvas c && c.enabled) return false;
                return true;
            }
        }

        /// <summary>A root screen-space canvas spans the screen: size = screen / scaleFactor, scale = scaleFactor,
        /// centred on the screen, so its children's world positions are screen pixels.</summary>
        internal void UpdateRootRect()
        {
            if (!gameObject || gameObject._isAsset || !enabled || renderMode == RenderMode.WorldSpace || !isRootCanvas) return;
            var rt = (RectTransform)transform;
            float s = m_ScaleFactor;
            rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.zero; rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
            var ps = rt.parent == null ? Vector3.one : rt.parent.lossyScale;
            rt.localScale = new Vector3(s / (ps.x == 0 ? 1 : ps.x), s / (ps.y == 0 ? 1 : ps.y), s / (ps.z == 0 ? 1 : ps.z));
            rt.rotation = Quaternion.identity;
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }

        internal static void UpdateRoots()
        {
            _all.RemoveAll(c => c == null);
            foreach (var c in _all.ToArray()) c.UpdateRootRect();
        }

        /// <summary>The sorting order that draws an object: its nearest canvas that is a root or overrides sorting.</summary>
        internal static int SortingOrderOf(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas c && c.enabled && (c.overrideSorting || c.isRootCanvas)) return c.sortingOrder;
            return 0;
        }
    }

    public partial class CanvasGroup : Behaviour
    {
        bool m_Interactable = true;
        bool m_BlocksRaycasts = true;
        bool m_IgnoreParentGroups;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
        public bool ignoreParentGroups { get => m_IgnoreParentGroups; set => m_IgnoreParentGroups = value; }

        /// <summary>Whether the enabled groups at and above t let rays hit (raycast) or controls work (interaction);
        /// a group that ignores parent groups ends the search.</summary>
        internal static bool Allows(Transform t, bool raycast)
        {
            for (; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!(raycast ? g.blocksRaycasts : g.interactable)) return false;
                    stop |= g.ignoreParentGroups;
                }
                if (stop) return true;
            }
            return true;
        }
    }

    public static partial class RectTransformUtility
    {
        /// <summary>Where a ray straight into the screen at the point meets the rect's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // The cam argument is ignored and the ray always runs straight along +z from the
            // screen point. Unity does this only when the camera is null, and otherwise casts the
            // ray through the given camera.
            worldPoint = Vector3.zero;
            var normal = rect.rotation * Vector3.back;
            var origin = new Vector3(screenPoint.x, screenPoint.y, -100f);
            float denom = Vector3.Dot(normal, Vector3.forward);
            if (Mathf.Abs(denom) < 1e-6f) return false;
            float dist = Vector3.Dot(rect.position - origin, normal) / denom;
            worldPoint = origin + Vector3.forward * dist;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
            => ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local) && rect.rect.Contains(local);

        /// <summary>
        /// The camera is ignored and the world point is returned unchanged as the screen point.
        /// Unity passes x and y through this way only when the camera is null, and otherwise
        /// projects through the camera.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
    }
}
