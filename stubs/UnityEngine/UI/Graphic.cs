// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, VertexHelper, UIVertex, mesh effects and the canvas update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;

        public static UIVertex simpleVert => new UIVertex { color = new Color32(255, 255, 255, 255) };
    }
}

namespace UnityEngine.UI
{
    /// <summary>The vertices and triangles a graphic builds (kept in lists; no mesh is made).</summary>
    public partial class VertexHelper : IDisposable
    {
        readonly List<UIVertex> _verts = new List<UIVertex>();
        readonly List<int> _indices = new List<int>();

        public int currentVertCount => _verts.Count;

        public void Clear() { _verts.Clear(); _indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = _verts[i];
        public void AddVert(UIVertex v) => _verts.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position; v.color = color; v.uv0 = uv0;
            _verts.Add(v);
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { _indices.Add(idx0); _indices.Add(idx1); _indices.Add(idx2); }

        /// <summary>The triangles as a flat list of vertices, three a triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in _indices) stream.Add(_verts[i]);
        }

        public void Dispose() => Clear();
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    /// <summary>A component that changes the mesh its graphic built (as Outline and Shadow do).</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic => GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        static readonly List<Graphic> _all = new List<Graphic>();

        Color m_Color = Color.white;
        bool m_RaycastTarget = true;

        [NonSerialized] bool _vertsDirty;
        [NonSerialized] Vector2 _builtSize;
        [NonSerialized] UnityAction _onDirtyVertices;
        [NonSerialized] VertexHelper _mesh;

        protected Graphic() { _all.Add(this); UiPass.Hook(); }

        /// <summary>The graphics not destroyed (prefab assets included).</summary>
        internal static List<Graphic> Live() { _all.RemoveAll(g => g == null); return _all.ToList(); }

        public virtual Color color { get => m_Color; set { if (m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>Layouts notice changed sizes themselves at the next canvas update.</summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty()
        {
            _vertsDirty = true;
            _onDirtyVertices?.Invoke();
        }

        public void RegisterDirtyVerticesCallback(UnityAction action) => _onDirtyVertices += action;

        public Rect GetPixelAdjustedRect() => rectTransform.rect;

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }

        /// <summary>The canvas update: rebuilds the mesh if it is dirty or the rect changed size.</summary>
        internal void Rebuild()
        {
            var size = rectTransform.rect.size;
            if (!size.Equals(_builtSize)) { _builtSize = size; SetVerticesDirty(); }
            if (!_vertsDirty) return;
            _vertsDirty = false;
            UpdateGeometry();
        }

        protected virtual void UpdateGeometry()
        {
            var vh = _mesh ??= new VertexHelper();
            vh.Clear();
            var r = rectTransform.rect;
            if (r.width >= 0 && r.height >= 0) OnPopulateMesh(vh);
            foreach (var m in GetComponents<IMeshModifier>())
                if (!(m is Behaviour b) || b.enabled) m.ModifyMesh(vh);
        }

        /// <summary>A quad over the rect in the graphic's colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            vh.Clear();
            AddQuad(vh, r, new Rect(0, 0, 1, 1), color);
        }

        internal static void AddQuad(VertexHelper vh, Rect r, Rect uv, Color32 c)
        {
            int start = vh.currentVertCount;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(uv.xMin, uv.yMin));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(uv.xMin, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(uv.xMax, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(uv.xMax, uv.yMin));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }

        /// <summary>What the raycast takes: active, enabled, a raycast target, in the scene, not under a CanvasGroup
        /// that lets rays through.</summary>
        internal bool IsRaycastable() => isActiveAndEnabled && raycastTarget && !gameObject._isAsset && CanvasGroup.Allows(transform, true);
    }

    public abstract partial class MaskableGraphic : Graphic
    {
    }

    /// <summary>The canvas update, run at the end of each frame: root canvases take the screen's size, dirty layouts
    /// are rebuilt, then dirty meshes.</summary>
    internal static class UiPass
    {
        static bool _hooked;

        internal static void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            Engine.FrameEnded += Run;
        }

        internal static void Run()
        {
            Canvas.UpdateRoots();
            LayoutRebuilder.RebuildDirty();
            foreach (var g in Graphic.Live())
            {
                if (!g.isActiveAndEnabled || g.gameObject._isAsset) continue;
                try { g.Rebuild(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
