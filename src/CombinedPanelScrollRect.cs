/*
 * Does the same split as the child scroll view, but for a PanelScrollRectCenter: a drag along an
 * axis this view scrolls goes to its base class, otherwise to parentScroll when one is set, and
 * that choice holds until the drag ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InputUtil;

/**************************************************
 * 该类是实现嵌套滚动的场景滚动
 * 选择当前需要时间
 * 滚动事件时传父类
 **************************************************/
public class CombinedPanelScrollRect : PanelScrollRectCenter
{
    bool isScrollSelf = false;
    public ScrollRect parentScroll;
    public override void OnBeginDrag(PointerEventData eventData)
    {
        Vector2 touchDelta = InputUtils.GetTouchDeltaPosition(0);
        bool isVerticalDrag = Mathf.Abs(touchDelta.x) < Mathf.Abs(touchDelta.y);

        // Example: a vertical-only view given a delta of (10, 3) treats the drag as horizontal and
        // hands the whole gesture to parentScroll.
        if ((vertical && isVerticalDrag) || (horizontal && !isVerticalDrag))
        {
            isScrollSelf = true;

            base.OnBeginDrag(eventData);
        }
        else
        {
            isScrollSelf = false;

            if (parentScroll)
                parentScroll.OnBeginDrag(eventData);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (isScrollSelf)
            base.OnDrag(eventData);
        else if (parentScroll)
            parentScroll.OnDrag(eventData);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (isScrollSelf)
            base.OnEndDrag(eventData);
        else if (parentScroll)
            parentScroll.OnEndDrag(eventData);
    }
}
