// Stand-in for UnityEngine.UI's Image and RawImage, and UnityEngine.Sprites.DataUtility (a sprite's UVs in its texture).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic, ILayoutSize
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        Type m_Type = Type.Simple;
        bool m_PreserveAspect;
        FillMethod m_FillMethod = FillMethod.Radial360;
        float m_FillAmount = 1f;
        int m_FillOrigin;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite ? m_OverrideSprite : sprite; set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); } }
        public float fillAmount { get => m_FillAmount; set { var v = Mathf.Clamp01(value); if (v == m_FillAmount) return; m_FillAmount = v; SetVerticesDirty(); } }

        /// <summary>The sprite over the rect (kept to the sprite's aspect if asked); a horizontal or vertical fill cuts it
        /// at fillAmount from its origin. Radial fills are drawn whole.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var s = overrideSprite;
            if (!s) { base.OnPopulateMesh(vh); return; }
            var r = GetPixelAdjustedRect();
            if (m_PreserveAspect && (m_Type == Type.Simple || m_Type == Type.Filled)) r = KeepAspect(r, s.rect.size);
            var o = Sprites.DataUtility.GetOuterUV(s);
            var uv = new Rect(o.x, o.y, o.z - o.x, o.w - o.y);
            vh.Clear();
            if (m_Type == Type.Filled && (m_FillMethod == FillMethod.Horizontal || m_FillMethod == FillMethod.Vertical))
            {
                if (m_FillAmount <= 0f) return;
                bool horizontal = m_FillMethod == FillMethod.Horizontal, fromEnd = m_FillOrigin == 1;
                Cut(ref r, horizontal, fromEnd, m_FillAmount);
                Cut(ref uv, horizontal, fromEnd, m_FillAmount);
            }
            // Sliced and Tiled types come out as this one stretched quad, while Unity nine-slices
            // the sprite by its border or repeats it.
            AddQuad(vh, r, uv, color);
        }

        static void Cut(ref Rect r, bool horizontal, bool fromEnd, float amount)
        {
            if (horizontal) { float w = r.width * amount; if (fromEnd) r.x += r.width - w; r.width = w; }
            else { float h = r.height * amount; if (fromEnd) r.y += r.height - h; r.height = h; }
        }

        Rect KeepAspect(Rect r, Vector2 size)
        {
            if (size.x <= 0 || size.y <= 0 || r.height <= 0) return r;
            float spriteRatio = size.x / size.y, rectRatio = r.width / r.height;
            var pivot = rectTransform.pivot;
            if (spriteRatio > rectRatio) { float old = r.height; r.height = r.width / spriteRatio; r.y += (old - r.height) * pivot.y; }
            else { float old = r.width; r.width = r.height * spriteRatio; r.x += (old - r.width) * pivot.x; }
            return r;
        }

        float ILayoutSize.Min(int axis) => 0f;
        float ILayoutSize.Preferred(int axis)
        {
            var s = overrideSprite;
            // The preferred size here is the sprite's pixel rect, and 0 for Sliced or Tiled, while
            // Unity divides by pixelsPerUnit and gives the border size for those two types.
            if (!s || m_Type == Type.Sliced || m_Type == Type.Tiled) return 0f;
            return axis == 0 ? s.rect.width : s.rect.height;
        }

        internal override string DumpInfo()
        {
            var s = overrideSprite;
            var parts = new List<string>();
            if (s) parts.Add(s.name);
            if (m_Type == Type.Filled) parts.Add($"{m_FillAmount * 100f:0}%");
            return parts.Count == 0 ? null : "[" + string.Join(" ", parts) + "]";
        }
    }

    public partial class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetAllDirty(); } }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            AddQuad(vh, GetPixelAdjustedRect(), m_UVRect, color);
        }

        internal override string DumpInfo() => texture ? $"[{texture.name}]" : null;
    }
}

namespace UnityEngine.Sprites
{
    public static partial class DataUtility
    {
        /// <summary>The sprite's rect in its texture as UVs: (xMin, yMin, xMax, yMax).</summary>
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            var t = sprite.texture;
            if (!t || t.width <= 0 || t.height <= 0) return new Vector4(0f, 0f, 1f, 1f);
            var r = sprite.rect;
            return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
        }
    }
}
