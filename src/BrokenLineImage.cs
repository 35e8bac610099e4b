/*
 * Replaces the Image mesh with a filled shape built from allPoints, and falls back to the normal
 * Image mesh when the list is empty. Points are given in a width by height space, scaled to the
 * rect, then offset by half the rect size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrokenLineImage : Image
{
    public List<Vector2> allPoints = new List<Vector2>();
    public float height;
    public float width;
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        if (allPoints.Count == 0)
        {
            base.OnPopulateMesh(vh);
            return;
        }
        vh.Clear();
        float wt = rectTransform.rect.width;
        float ht = rectTransform.rect.height;
        Vector2 halfSize = rectTransform.rect.size / 2;
        Vector4 uv = (overrideSprite != null) ? UnityEngine.Sprites.DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        float texWidth = (uv.z - uv.x) / wt;
        float texHeight = (uv.w - uv.y) / ht;
        UIVertex v;
        //由点生成面
        int count = allPoints.Count;
        for (int i = 0; i < count; i++)
        {
            Vector2 keyPoint = new Vector2(allPoints[i].x * wt/width, allPoints[i].y * ht/height);
            v = new UIVertex();
            v.color = this.color;
            v.position = keyPoint - halfSize;
            v.uv0 = new Vector2(keyPoint.x * texWidth + uv.x, keyPoint.y * texHeight + uv.y);
            vh.AddVert(v);
        }
        // Adds a floor vertex with y 0 under each point from index Count-3 down to 2, in that
        // order, so these follow the outline vertices as indices Count, Count+1 and so on.
        for (int i = allPoints.Count - 3; i > 1; i--)
        {
            count++;
            Vector2 keyPoint = Vector2.right * allPoints[i].x * wt / width;
            v = new UIVertex();
            v.color = this.color;
            v.position = keyPoint - halfSize;
            v.uv0 = new Vector2(keyPoint.x * texWidth + uv.x, keyPoint.y * texHeight + uv.y);
            vh.AddVert(v);
        }
        int triNum = count - 2;
        // Pairs of triangles join outline to floor while vIndex walks down from the middle; six
        // points (eight vertices) give (4,5,6),(4,6,3),(3,6,7),(3,7,2), then (2,7,0),(2,0,1) once
        // the next floor index would pass the last vertex.
        for (int i = 0, vIndex = triNum / 2 + 1; i < triNum / 2; i++, vIndex--)
        {
            if (vIndex + i * 2 + 2 > count - 1)
            {
                vh.AddTriangle(vIndex, vIndex + i * 2 + 1, 0);
                vh.AddTriangle(vIndex, 0, vIndex - 1);
            }
            else
            {
                vh.AddTriangle(vIndex, vIndex + i * 2 + 1, vIndex + i * 2 + 2);
                vh.AddTriangle(vIndex, vIndex + i * 2 + 2, vIndex - 1);
            }
        }
    }
}
