/*
 * Draws a filled circle or sector as a triangle fan: a centre vertex, then rim vertices stepping
 * 2π/segements from angle 0, at a radius of half the rect's smaller side. UVs map rect units onto
 * the sprite's outer UV rectangle around its middle.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Sprites;

public class CircleImage : Image
{
    public int segements = 40;
    public float fillPercent = 1f;

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();

        float size_x = rectTransform.rect.width;
        float size_y = rectTransform.rect.height;
        float increment = Mathf.PI * 2f / segements;

        // Truncated, so segements 40 with fillPercent 0.5 gives 20 rim vertices.
        int points = (int)(segements*fillPercent);
        float radius = 0.5f * Mathf.Min(size_x, size_y);
        Vector4 _outerUV = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        float uv_x = (_outerUV.x + _outerUV.z) * 0.5f;
        float uv_y = (_outerUV.y + _outerUV.w) * 0.5f;
        float texWidth = (_outerUV.z - _outerUV.x) / size_x;
        float texHeight = (_outerUV.w - _outerUV.y) / size_y;

        float angle = 0f;

        Vector2 v = Vector2.zero;
        int vertexCount = points + 1;
        
        UIVertex vertex = new UIVertex();
        vertex.color = this.color;
        vertex.position = v;
        vertex.uv0 = new Vector2(v.x * texWidth + uv_x, v.y * texHeight + uv_y);
        vh.AddVert(vertex);
        for (int i = 1;i< vertexCount; i++)
        {
            var cos = Mathf.Cos(angle);
            var sin = Mathf.Sin(angle);
            v = new Vector2(cos * radius, sin * radius);
            angle += increment;
            
            vertex = new UIVertex();
            vertex.color = this.color;
            vertex.position = v;
            vertex.uv0 = new Vector2(v.x * texWidth + uv_x, v.y * texHeight + uv_y);
            vh.AddVert(vertex);
        }
        
        int indexCount = points * 3;
        // Joins rim vertex k to k+1 through the centre, making points-1 triangles; 20 rim vertices
        // give 19 triangles, spanning 19 of the 40 segments.
        for (int j = 0, k=1; j < indexCount-3; j =j + 3,k++)
        {
            vh.AddTriangle(k, 0, k + 1);
        }
        // Only an exact 1 closes the circle by joining the last rim vertex back to the first.
        if (fillPercent == 1f)
        {
            vh.AddTriangle(vertexCount - 1, 0, 1);
        }
    }
}
