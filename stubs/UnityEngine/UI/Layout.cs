// Stand-in for UnityEngine.UI's auto layout: GridLayoutGroup, ContentSizeFitter, LayoutRebuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>What a component asks of the layout along an axis (0 = width, 1 = height); negative = no say.</summary>
    internal interface ILayoutSize
    {
        float Min(int axis);
        float Preferred(int axis);
    }

    /// <summary>A component that lays out (itself or its children) and is rebuilt when what it depends on changes.</summary>
    internal interface ILayoutNode
    {
        int Signature();
        int Built { get; set; }
    }

    /// <summary>A rect's layout sizes: the largest any of its enabled components asks for.</summary>
    internal static class Layouts
    {
        /// <summary>
        /// Takes the largest non-negative value among the enabled components, or the fallback when
        /// none gives one. Unity's LayoutUtility first ranks components by layoutPriority and takes
        /// the largest value only among those with the highest priority, so a higher-priority
        /// LayoutElement can lower a size there but not here.
        /// </summary>
        static float Get(RectTransform rt, Func<ILayoutSize, float> f, float none)
        {
            float best = none;
            foreach (var c in rt.GetComponents<ILayoutSize>())
            {
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                float v = f(c);
                if (v >= 0 && v > best) best = v;
            }
            return best;
        }

        internal static float Min(RectTransform rt, int axis) => Get(rt, c => c.Min(axis), 0f);
        internal static float Preferred(RectTransform rt, int axis) => Mathf.Max(Min(rt, axis), Get(rt, c => c.Preferred(axis), 0f));

        internal static float Of(Vector2 v, int axis) => axis == 0 ? v.x : v.y;
        internal static Vector2 With(Vector2 v, int axis, float value) { if (axis == 0) v.x = value; else v.y = value; return v; }
    }

    /// <summary>Places its active children. Rebuilt at the canvas update (end of frame) after it is enabled or its
    /// settings, size or children (which, their sizes) change, and by LayoutRebuilder.ForceRebuildLayoutImmediate.</summary>
    [DisallowMultipleComponent, RequireComponent(typeof(RectTransform))]
    public abstract partial class LayoutGroup : UIBehaviour, ILayoutSize, ILayoutNode
    {
        protected RectOffset m_Padding = new RectOffset();
        protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        [NonSerialized] int _built;

        protected LayoutGroup() { LayoutRebuilder.Register(this); }

        public RectOffset padding { get => m_Padding; set { m_Padding = value; SetDirty(); } }
        public TextAnchor childAlignment { get => m_ChildAlignment; set { m_ChildAlignment = value; SetDirty(); } }

        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>The children laid out: active ones with a RectTransform.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                // Every active child with a RectTransform is laid out; Unity's LayoutGroup also
                // leaves out children whose LayoutElement (or other ILayoutIgnorer) sets
                // ignoreLayout.
                foreach (Transform t in transform)
                    if (t is RectTransform rt && t.gameObject.activeInHierarchy) list.Add(rt);
                return list;
            }
        }

        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnDisable() { SetDirty(); base.OnDisable(); }

        /// <summary>Has the layout rebuilt at the next canvas update.</summary>
        protected void SetDirty() => _built = 0;

        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        /// <summary>The layout's own sizes along an axis from its children: min, preferred, flexible.</summary>
        internal abstract void Sizes(int axis, out float min, out float preferred, out float flexible);

        float ILayoutSize.Min(int axis) { Sizes(axis, out var m, out _, out _); return m; }
        float ILayoutSize.Preferred(int axis) { Sizes(axis, out _, out var p, out _); return p; }

        int ILayoutNode.Built { get => _built; set => _built = value; }

        int ILayoutNode.Signature()
        {
            var h = new HashCode();
            h.Add(rectTransform.rect.size);
            h.Add(m_Padding.left); h.Add(m_Padding.right); h.Add(m_Padding.top); h.Add(m_Padding.bottom);
            h.Add(m_ChildAlignment);
            AddSettings(ref h);
            foreach (var c in rectChildren)
            {
                h.Add(c.GetInstanceID()); h.Add(c.sizeDelta);
                h.Add(Layouts.Preferred(c, 0)); h.Add(Layouts.Preferred(c, 1));
            }
            return h.ToHashCode() | 1;
        }

        protected abstract void AddSettings(ref HashCode h);

        protected float GetAlignmentOnAxis(int axis) => axis == 0 ? (int)m_ChildAlignment % 3 * 0.5f : (int)m_ChildAlignment / 3 * 0.5f;

        /// <summary>Where the children start along an axis so that the space they need sits by the alignment.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
            float surplus = Layouts.Of(rectTransform.rect.size, axis) - required;
            return (axis == 0 ? m_Padding.left : m_Padding.top) + surplus * GetAlignmentOnAxis(axis);
        }

        /// <summary>Places a child from the parent's left (axis 0) or top (axis 1) edge; anchors go to that edge.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            // Size and anchors are written directly; Unity also registers them with a
            // DrivenRectTransformTracker so the editor shows them as driven.
            rect.sizeDelta = Layouts.With(rect.sizeDelta, axis, size);
            SetChildAlongAxis(rect, axis, pos);
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            rect.anchorMin = Layouts.With(rect.anchorMin, axis, axis);
            rect.anchorMax = Layouts.With(rect.anchorMax, axis, axis);
            float size = Layouts.Of(rect.sizeDelta, axis), pivot = Layouts.Of(rect.pivot, axis);
            rect.anchoredPosition = Layouts.With(rect.anchoredPosition, axis, axis == 0 ? pos + size * pivot : -pos - size * (1 - pivot));
        }
    }

    public partial class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        Corner m_StartCorner = Corner.UpperLeft;
        Axis m_StartAxis = Axis.Horizontal;
        Vector2 m_CellSize = new Vector2(100, 100);
        Vector2 m_Spacing = Vector2.zero;
        Constraint m_Constraint = Constraint.Flexible;
        int m_ConstraintCount = 2;

        public Vector2 cellSize { get => m_CellSize; set { m_CellSize = value; SetDirty(); } }
        public Vector2 spacing { get => m_Spacing; set { m_Spacing = value; SetDirty(); } }
        public Constraint constraint { get => m_Constraint; set { m_Constraint = value; SetDirty(); } }
        public int constraintCount { get => m_ConstraintCount; set { m_ConstraintCount = Mathf.Max(1, value); SetDirty(); } }

        protected override void AddSettings(ref HashCode h) { h.Add(m_StartCorner); h.Add(m_StartAxis); h.Add(m_CellSize); h.Add(m_Spacing); h.Add(m_Constraint); h.Add(m_ConstraintCount); }

        internal override void Sizes(int axis, out float min, out float preferred, out float flexible)
        {
            int n = rectChildren.Count;
            flexible = -1;
            if (axis == 0)
            {
                int minCols, prefCols;
                if (m_Constraint == Constraint.FixedColumnCount) minCols = prefCols = m_ConstraintCount;
                else if (m_Constraint == Constraint.FixedRowCount) minCols = prefCols = Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f);
                else { minCols = 1; prefCols = Mathf.CeilToInt((float)Math.Sqrt(n)); }
                min = m_Padding.horizontal + (m_CellSize.x + m_Spacing.x) * minCols - m_Spacing.x;
                preferred = m_Padding.horizontal + (m_CellSize.x + m_Spacing.x) * prefCols - m_Spacing.x;
                return;
            }
            int rows;
            if (m_Constraint == Constraint.FixedColumnCount) rows = Mathf.CeilToInt(n / (float)m_ConstraintCount - 0.001f);
            else if (m_Constraint == Constraint.FixedRowCount) rows = m_ConstraintCount;
            else
            {
                float width = rectTransform.rect.width;
                int cols = Mathf.Max(1, Mathf.FloorToInt((width - m_Padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                rows = Mathf.CeilToInt(n / (float)cols);
            }
            min = preferred = m_Padding.vertical + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
        }

        /// <summary>Gives the children the cell width.</summary>
        public override void SetLayoutHorizontal() => SetCellsAlongAxis(0);

        /// <summary>Places the children in cells: rows or columns from the start corner, the block aligned by childAlignment.</summary>
        public override void SetLayoutVertical() => SetCellsAlongAxis(1);

        void SetCellsAlongAxis(int axis)
        {
            var children = rectChildren;
            int n = children.Count;
            if (axis == 0)
            {
                foreach (var c in children) { c.anchorMin = Vector2.up; c.anchorMax = Vector2.up; c.sizeDelta = m_CellSize; }
                return;
            }
            var size = rectTransform.rect.size;
            int cellsX = 1, cellsY = 1;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellsX = m_ConstraintCount;
                if (n > cellsX) cellsY = n / cellsX + (n % cellsX > 0 ? 1 : 0);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellsY = m_ConstraintCount;
                if (n > cellsY) cellsX = n / cellsY + (n % cellsY > 0 ? 1 : 0);
            }
            else
            {
                cellsX = m_CellSize.x + m_Spacing.x <= 0 ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.x - m_Padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                cellsY = m_CellSize.y + m_Spacing.y <= 0 ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.y - m_Padding.vertical + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));
            }
            int cornerX = (int)m_StartCorner % 2, cornerY = (int)m_StartCorner / 2;
            int perMain, actualX, actualY;
            if (m_StartAxis == Axis.Horizontal)
            {
                perMain = cellsX;
                actualX = Math.Clamp(cellsX, 1, Math.Max(1, n));
                actualY = Math.Clamp(cellsY, 1, Math.Max(1, Mathf.CeilToInt(n / (float)perMain)));
            }
            else
            {
                perMain = cellsY;
                actualY = Math.Clamp(cellsY, 1, Math.Max(1, n));
                actualX = Math.Clamp(cellsX, 1, Math.Max(1, Mathf.CeilToInt(n / (float)perMain)));
            }
            var required = new Vector2(actualX * m_CellSize.x + (actualX - 1) * m_Spacing.x, actualY * m_CellSize.y + (actualY - 1) * m_Spacing.y);
            var start = new Vector2(GetStartOffset(0, required.x), GetStartOffset(1, required.y));
            for (int i = 0; i < n; i++)
            {
                int x, y;
                if (m_StartAxis == Axis.Horizontal) { x = i % perMain; y = i / perMain; }
                else { x = i / perMain; y = i % perMain; }
                if (cornerX == 1) x = actualX - 1 - x;
                if (cornerY == 1) y = actualY - 1 - y;
                SetChildAlongAxis(children[i], 0, start.x + (m_CellSize.x + m_Spacing.x) * x, m_CellSize.x);
                SetChildAlongAxis(children[i], 1, start.y + (m_CellSize.y + m_Spacing.y) * y, m_CellSize.y);
            }
        }
    }

    /// <summary>Sizes its own rect to the min or preferred size of its content (e.g. a layout group's or a text's).</summary>
    [DisallowMultipleComponent, RequireComponent(typeof(RectTransform))]
    public partial class ContentSizeFitter : UIBehaviour, ILayoutNode
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        FitMode m_HorizontalFit = FitMode.Unconstrained;
        FitMode m_VerticalFit = FitMode.Unconstrained;
        [NonSerialized] int _built;

        public ContentSizeFitter() { LayoutRebuilder.Register(this); }


        protected override void OnEnable() { base.OnEnable(); _built = 0; }

        int ILayoutNode.Built { get => _built; set => _built = value; }

        int ILayoutNode.Signature()
        {
            var rt = (RectTransform)transform;
            return HashCode.Combine(rt.rect.size, m_HorizontalFit, m_VerticalFit, Layouts.Preferred(rt, 0), Layouts.Preferred(rt, 1)) | 1;
        }

        public virtual void SetLayoutHorizontal() => Fit(0);
        public virtual void SetLayoutVertical() => Fit(1);

        void Fit(int axis)
        {
            var fit = axis == 0 ? m_HorizontalFit : m_VerticalFit;
            if (fit == FitMode.Unconstrained) return;
            var rt = (RectTransform)transform;
            float size = fit == FitMode.MinSize ? Layouts.Min(rt, axis) : Layouts.Preferred(rt, axis);
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
    }

    public partial class LayoutRebuilder
    {
        static readonly List<ILayoutNode> _nodes = new List<ILayoutNode>();

        LayoutRebuilder() { }

        internal static void Register(ILayoutNode node) { _nodes.Add(node); UiPass.Hook(); }

        /// <summary>Lays out the rect and everything below it now: widths top-down (fitters, then groups), then heights.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            for (int axis = 0; axis < 2; axis++) Apply(layoutRoot, axis);
            foreach (var node in Live()) node.Built = node.Signature();
        }

        static void Apply(Transform t, int axis)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var fitter in t.GetComponents<ContentSizeFitter>())
                if (fitter.enabled) { if (axis == 0) fitter.SetLayoutHorizontal(); else fitter.SetLayoutVertical(); }
            foreach (var group in t.GetComponents<LayoutGroup>())
                if (group.enabled) { if (axis == 0) group.SetLayoutHorizontal(); else group.SetLayoutVertical(); }
            // Unity's rebuilder calls every enabled ILayoutController and stops descending at a
            // rect that has none. This one calls only ContentSizeFitter and LayoutGroup
            // components, so an AspectRatioFitter, for instance, is not applied, and it descends
            // into every active child.
            foreach (Transform child in t) Apply(child, axis);
        }

        static List<ILayoutNode> Live()
        {
            _nodes.RemoveAll(n => (Object)n == null);
            return _nodes.Where(n => n is Behaviour b && b.isActiveAndEnabled && !b.gameObject._isAsset).ToList();
        }

        /// <summary>The canvas update's part: every layout whose inputs changed is rebuilt from its layout root (the
        /// topmost of the layout groups above it).</summary>
        internal static void RebuildDirty()
        {
            var roots = new List<RectTransform>();
            foreach (var node in Live())
            {
                // Unity rebuilds a layout only when something marks it through
                // LayoutRebuilder.MarkLayoutForRebuild. Here each live node is compared at every
                // canvas update against the signature stored at its last rebuild, so a change in
                // its size, settings or children's preferred sizes triggers a rebuild even when no
                // setter called SetDirty.
                if (node.Signature() == node.Built) continue;
                var t = ((Component)node).transform;
                while (t.parent != null && t.parent.GetComponents<LayoutGroup>().Any(g => g.isActiveAndEnabled)) t = t.parent;
                if (t is RectTransform rt && !roots.Contains(rt)) roots.Add(rt);
            }
            foreach (var rt in roots)
                if (!roots.Any(o => o != rt && rt.IsChildOf(o)))
                {
                    try { ForceRebuildLayoutImmediate(rt); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }
    }
}
