/*
 * It recolours a Graphic's triangle vertex stream in two passes: the first finds the bounding box,
 * and the second places each vertex in it and blends the chosen colours. The public fields have no
 * setters, so call Refresh after changing them to rebuild the mesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UiEffect
{
    /// <summary>
    /// 渐变颜色：按顶点在网格中的位置给 Graphic 网格的顶点着色
    /// </summary>
    public class GradientColor : BaseMeshEffect
    {
        /// <summary>
        /// 渐变方向
        /// </summary>
        public enum DIRECTION
        {
            Vertical,
            Horizontal,
            Both
        }

        // 渐变方向
        public DIRECTION direction = DIRECTION.Vertical;
        // 垂直渐变上侧、下侧颜色
        public Color colorTop = Color.white;
        public Color colorBottom = new Color(0f, 0f, 0f, 1f);
        // 水平渐变左侧、右侧颜色
        public Color colorLeft = Color.white;
        public Color colorRight = new Color(0f, 0f, 0f, 1f);
        // 是否受自身颜色影响（渐变色乘以顶点原来的颜色）
        public bool isBeAffectedBySelfColor = true;
        // 是否给 Alpha 通道添加渐变（否则保留顶点原来的 Alpha）
        public bool isGradientAlpha = true;

        /// <summary>
        /// 更新网格
        /// </summary>
        public void Refresh()
        {
            if (graphic)
            {
                graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// Recolours every vertex by its place in the mesh's bounds: bottom to top, left to right, or both
        /// (the two gradients multiplied).
        /// </summary>
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            var vertices = new List<UIVertex>();
            vh.GetUIVertexStream(vertices);
            if (vertices.Count == 0)
            {
                return;
            }

            // The bounds start inverted, so the first vertex sets all four.
            float xMin = float.MaxValue, xMax = float.MinValue, yMin = float.MaxValue, yMax = float.MinValue;
            foreach (var vertex in vertices)
            {
                xMin = Mathf.Min(xMin, vertex.position.x);
                xMax = Mathf.Max(xMax, vertex.position.x);
                yMin = Mathf.Min(yMin, vertex.position.y);
                yMax = Mathf.Max(yMax, vertex.position.y);
            }

            vh.Clear();
            for (int i = 0; i < vertices.Count; i++)
            {
                var vertex = vertices[i];
                // Positions are normalized to 0..1: with xMin -50 and xMax 50, a vertex at x 25
                // gets 0.75. A zero-width mesh gets 0 everywhere instead of a division by zero, so
                // it takes the left or bottom colour.
                float x = xMax > xMin ? (vertex.position.x - xMin) / (xMax - xMin) : 0f;
                float y = yMax > yMin ? (vertex.position.y - yMin) / (yMax - yMin) : 0f;
                Color gradient;
                switch (direction)
                {
                    case DIRECTION.Vertical:
                        gradient = Color.Lerp(colorBottom, colorTop, y);
                        break;
                    case DIRECTION.Horizontal:
                        gradient = Color.Lerp(colorLeft, colorRight, x);
                        break;
                    // This covers Both and any other value. The two blends are multiplied channel
                    // by channel: with white top and left and black bottom and right, only the
                    // top-left corner stays white.
                    default:
                        gradient = Color.Lerp(colorBottom, colorTop, y) * Color.Lerp(colorLeft, colorRight, x);
                        break;
                }

                Color self = vertex.color;
                // Multiplying by the vertex colour keeps the Graphic's own tint under the
                // gradient.
                Color color = isBeAffectedBySelfColor ? gradient * self : gradient;
                if (!isGradientAlpha)
                {
                    color.a = self.a;
                }

                vertex.color = color;
                vh.AddVert(vertex);
                // Each third vertex closes a triangle from the last three indices, which keeps the
                // stream's triangle layout.
                if (i % 3 == 2)
                {
                    vh.AddTriangle(i - 2, i - 1, i);
                }
            }
        }
    }
}
