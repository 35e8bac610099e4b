/*
 * Draws an Image as a rounded rectangle by replacing its mesh with a triangle fan. OnPopulateMesh
 * puts one vertex at the local origin, then adds four quarter-circle arcs for the corners, walking
 * counter-clockwise from the top-right, and joins each pair of neighbouring perimeter vertices to
 * the origin. Vertex UVs map position linearly onto the sprite's outer UV rectangle. fillPercent
 * limits how much of the perimeter the fan covers.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

public class RoundRectangleImage : Image
{
    //圆弧细分度
    public int segements = 10;
    //圆角矩形半径
    public int roundRectangleRadius = 1;
    //画布百分比
    public float fillPercent = 1;
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        float w = rectTransform.rect.width;
        float h = rectTransform.rect.height;

        // Angle step chosen so that each corner's segements steps span a quarter turn: with
        // segements 10, rad is π/20, and ten steps give π/2.
        float rad = Mathf.PI * 2 / (segements * 4);
        // Number of perimeter vertices the fan reaches, truncated toward zero: segements 10 with
        // fillPercent 1 gives 44, and fillPercent 0.5 gives 22. All 4*(segements+1) perimeter
        // vertices are still added below.
        int segmentCount = (int)((segements + 1) * 4 * fillPercent);

        Vector2 centerPos = rectTransform.rect.size / 2;
        Vector4 v = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        var uvCenter = new Vector2((v.x + v.z) * 0.5f, (v.y + v.w) * 0.5f);

        // UV change per unit of position, so a vertex at ±w/2 or ±h/2 lands on the sprite's outer
        // UV edge and the origin lands on uvCenter.
        var uvScaleX = (v.z - v.x) / w;
        var uvScaleY = (v.w - v.y) / h;

        var curRad = 0f;
        UIVertex vertex;

        //设置圆心顶点
        Vector2 curVertexPos = new Vector2(0, 0);

        int fanVertexCount = segmentCount + 1;

        vertex = default(UIVertex);
        vertex.color = color;
        vertex.position = curVertexPos;
        vertex.uv0 = uvCenter;
        vh.AddVert(vertex);

        //设置圆弧顶点
        for (int j = 0; j < 4; j++)
        {
            for (int i = 0; i < segements + 1; i++)
            {
                var x = Mathf.Cos(curRad);
                var y = Mathf.Sin(curRad);

                // Each arc's centre sits one radius in from both edges: case 0 is top-right, 1
                // top-left, 2 bottom-left and 3 bottom-right. These match the quadrant curRad is
                // in as it grows from 0 to 2π.
                switch (j)
                {
                    case 0:
                        curVertexPos = new Vector2(x * roundRectangleRadius + centerPos.x - roundRectangleRadius, y * roundRectangleRadius + centerPos.y - roundRectangleRadius);
                        break;
                    case 1:
                        curVertexPos = new Vector2(x * roundRectangleRadius - centerPos.x + roundRectangleRadius, y * roundRectangleRadius + centerPos.y - roundRectangleRadius);
                        break;
                    case 2:
                        curVertexPos = new Vector2(x * roundRectangleRadius - centerPos.x + roundRectangleRadius, y * roundRectangleRadius - centerPos.y + roundRectangleRadius);
                        break;
                    case 3:
                        curVertexPos = new Vector2(x * roundRectangleRadius + centerPos.x - roundRectangleRadius, y * roundRectangleRadius - centerPos.y + roundRectangleRadius);
                        break;
                }


                // The angle is not advanced after an arc's last vertex, so the next arc starts at
                // the same angle from its own centre. The straight side between the two arcs comes
                // from the triangle that joins those two vertices.
                if (i < segements)
                    curRad += rad;

                vertex = default(UIVertex);
                vertex.color = color;
                vertex.position = curVertexPos;
                vertex.uv0 = new Vector2(curVertexPos.x * uvScaleX + uvCenter.x, curVertexPos.y * uvScaleY + uvCenter.y);
                vh.AddVert(vertex);
            }
        }

        // The loop stops one triangle short of segmentCount. With 44, it emits 43 triangles, from
        // (1,0,2) up to (43,0,44).
        int indexCount = segmentCount * 3;

        //创建三角形
        for (int i = 0, vIdx = 1; i < indexCount - 3; i += 3, vIdx++)
        {
            vh.AddTriangle(vIdx, 0, vIdx + 1);
        }

        //当画布百分比为1时，创建最后一个三角面
        if (fillPercent == 1)
        {
            // Closes the fan from the last perimeter vertex (44 when segements is 10) back to
            // vertex 1. The exact float compare means any other fillPercent leaves this wedge
            // open.
            vh.AddTriangle(fanVertexCount - 1, 0, 1);
        }
    }
}
