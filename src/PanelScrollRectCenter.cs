using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A scroll view of panels that, when a drag ends, stops and brings the panel nearest the
/// middle of the view to the middle.
/// </summary>
public class PanelScrollRectCenter : ScrollRect
{
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        CenterNearest();
    }

    private void CenterNearest()
    {
        if (!content || content.childCount == 0) return;
        RectTransform view = viewport ? viewport : (RectTransform)transform;
        Vector3 middle = view.TransformPoint(view.rect.center);
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (Transform panel in content)
        {
            if (!panel.gameObject.activeSelf) continue;
            float distance = (panel.position - middle).sqrMagnitude;
            if (distance < best)
            {
                best = distance;
                nearest = panel;
            }
        }
        if (!nearest) return;
        StopMovement();
        Vector3 offset = content.parent.InverseTransformVector(middle - nearest.position);
        if (!horizontal) offset.x = 0;
        if (!vertical) offset.y = 0;
        content.localPosition += offset;
    }
}
