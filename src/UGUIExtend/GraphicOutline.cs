/*
 * It rebuilds a Graphic's mesh with four tinted, shifted copies first and the original last, so
 * the copies draw behind it. Each property setter marks the vertices dirty, so the mesh is rebuilt
 * on the next update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGUIExtend
{
    /// <summary>
    /// 只支持 UGUI 的描边：在 Graphic 网格后面画四份按描边距离错开的描边色副本
    /// </summary>
    public class GraphicOutline : BaseMeshEffect
    {
        [SerializeField] private Color outlineColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 outlineDistance = new Vector2(1f, -1f);
        [SerializeField] private bool graphicAlpha = true;

        /// <summary>
        /// 描边颜色
        /// </summary>
        public Color effectColor
        {
            get => outlineColor;
            set { outlineColor = value; Refresh(); }
        }

        /// <summary>
        /// 描边距离
        /// </summary>
        public Vector2 effectDistance
        {
            get => outlineDistance;
            set { outlineDistance = value; Refresh(); }
        }

        /// <summary>
        /// 是否使用 UGUI Graphic 图形的透明度（描边 Alpha 乘以顶点的 Alpha）
        /// </summary>
        public bool useGraphicAlpha
        {
            get => graphicAlpha;
            set { graphicAlpha = value; Refresh(); }
        }

        private void Refresh()
        {
            if (graphic)
            {
                graphic.SetVerticesDirty();
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            var vertices = new List<UIVertex>();
            vh.GetUIVertexStream(vertices);
            var output = new List<UIVertex>();
            // These are the four diagonal mirrors of the distance: (1,-1) gives (1,-1), (1,1),
            // (-1,-1) and (-1,1).
            var offsets = new[]
            {
                outlineDistance, new Vector2(outlineDistance.x, -outlineDistance.y),
                new Vector2(-outlineDistance.x, outlineDistance.y), -outlineDistance
            };
            foreach (var offset in offsets)
            {
                foreach (var vertex in vertices)
                {
                    var copy = vertex;
                    copy.position += (Vector3)offset;
                    Color color = outlineColor;
                    if (graphicAlpha)
                    {
                        // Only alpha is affected: the outline keeps its own RGB while its alpha is
                        // scaled by the vertex alpha, so a half-transparent graphic gets a
                        // half-transparent outline.
                        color.a *= ((Color)vertex.color).a;
                    }
                    copy.color = color;
                    output.Add(copy);
                }
            }
            // The originals are added after the copies, so their triangles come last and cover the
            // outline.
            output.AddRange(vertices);

            vh.Clear();
            // The stream holds three vertices per triangle, so every third vertex closes a
            // triangle from the last three indices. The mesh ends with five times its original
            // vertex count.
            for (int i = 0; i < output.Count; i++)
            {
                vh.AddVert(output[i]);
                if (i % 3 == 2)
                {
                    vh.AddTriangle(i - 2, i - 1, i);
                }
            }
        }
    }
}
