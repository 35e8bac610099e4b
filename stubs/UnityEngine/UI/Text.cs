// Stand-in for UnityEngine.UI.Text and Font.lineHeight: text measured with fixed glyph widths, wrapped at the rect.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }

    public partial class Font
    {
        /// <summary>Line height at the font's own size (16, as a font imported at the default size).</summary>
        public int lineHeight => Mathf.CeilToInt(16 * UI.Text.LineFactor);
    }
}

namespace UnityEngine.UI
{
    /// <summary>Glyphs are half the font size wide (wide CJK ones the full size); a line is fontSize × 1.15 × lineSpacing
    /// high; lines wrap at the rect's width, at the last space that fits or else anywhere.</summary>
    public partial class Text : MaskableGraphic, ILayoutSize
    {
        /// <summary>A line's height in font sizes.</summary>
        internal const float LineFactor = 1.15f;

        Font m_Font = new Font { name = "Arial" };
        string m_Text = "";
        int m_FontSize = 14;
        FontStyle m_FontStyle = FontStyle.Normal;
        float m_LineSpacing = 1f;
        TextAnchor m_Alignment = TextAnchor.UpperLeft;
        HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;

        protected Text() { color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f); }

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value)) { if (string.IsNullOrEmpty(m_Text)) return; m_Text = ""; SetVerticesDirty(); }
                else if (m_Text != value) { m_Text = value; SetVerticesDirty(); SetLayoutDirty(); }
            }
        }

        public Font font { get => m_Font; set { if (m_Font == value) return; m_Font = value; SetAllDirty(); } }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public FontStyle fontStyle { get => m_FontStyle; set { if (m_FontStyle == value) return; m_FontStyle = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public float lineSpacing { get => m_LineSpacing; set { if (m_LineSpacing == value) return; m_LineSpacing = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public TextAnchor alignment { get => m_Alignment; set { if (m_Alignment == value) return; m_Alignment = value; SetVerticesDirty(); SetLayoutDirty(); } }

        /// <summary>The widest line, unwrapped.</summary>
        public virtual float preferredWidth
        {
            get
            {
                float w = 0f;
                foreach (var line in m_Text.Split('\n')) w = Mathf.Max(w, Width(line));
                return w;
            }
        }

        /// <summary>The lines' height when wrapped at the rect's width.</summary>
        public virtual float preferredHeight => Lines(rectTransform.rect.width).Count * LineHeight;

        float LineHeight => m_FontSize * LineFactor * m_LineSpacing;

        float CharWidth(char c) => (IsWide(c) ? 1f : 0.5f) * m_FontSize;

        static bool IsWide(char c) => c >= '\u1100' && (c <= '\u115F' || c >= '\u2E80' && c <= '\uA4CF' || c >= '\uAC00' && c <= '\uD7A3' || c >= '\uF900' && c <= '\uFAFF' || c >= '\uFE30' && c <= '\uFE4F' || c >= '\uFF00' && c <= '\uFF60' || c >= '\uFFE0' && c <= '\uFFE6');

        float Width(string s)
        {
            float w = 0f;
            foreach (var c in s) w += CharWidth(c);
            return w;
        }

        /// <summary>The text's lines: its own line breaks, and (when wrapping) a break at the last space that fits,
        /// or before the character that does not fit.</summary>
        List<string> Lines(float width)
        {
            var lines = new List<string>();
            foreach (var para in m_Text.Split('\n'))
            {
                if (m_HorizontalOverflow == HorizontalWrapMode.Overflow || width <= 0f) { lines.Add(para); continue; }
                var line = new StringBuilder();
                float w = 0f;
                int lastSpace = -1;
                foreach (var c in para)
                {
                    float cw = CharWidth(c);
                    if (w + cw > width + 1e-3f && line.Length > 0 && c != ' ')
                    {
                        string rest = "";
                        if (lastSpace >= 0) { rest = line.ToString(lastSpace + 1, line.Length - lastSpace - 1); line.Length = lastSpace; }
                        lines.Add(line.ToString());
                        line.Clear().Append(rest);
                        w = Width(rest);
                        lastSpace = -1;
                    }
                    if (c == ' ') lastSpace = line.Length;
                    line.Append(c);
                    w += cw;
                }
                lines.Add(line.ToString());
            }
            return lines;
        }

        /// <summary>One quad per visible character, the lines placed by the alignment.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var r = GetPixelAdjustedRect();
            var lines = Lines(r.width);
            float lh = LineHeight, h = (int)m_Alignment % 3 * 0.5f, v = (int)m_Alignment / 3 * 0.5f;
            float top = r.yMax - (r.height - lines.Count * lh) * v;
            foreach (var line in lines)
            {
                float x = r.xMin + (r.width - Width(line)) * h;
                foreach (var c in line)
                {
                    float cw = CharWidth(c);
                    if (!char.IsWhiteSpace(c)) AddQuad(vh, new Rect(x, top - lh, cw, m_FontSize), new Rect(0, 0, 1, 1), color);
                    x += cw;
                }
                top -= lh;
            }
        }

        float ILayoutSize.Min(int axis) => 0f;
        float ILayoutSize.Preferred(int axis) => axis == 0 ? preferredWidth : preferredHeight;

        internal override string DumpInfo() => "\"" + m_Text.Replace("\n", "\\n") + "\"";
    }
}
