/*
 * It adds drag start, move and end callbacks beside the base listener's pointer callbacks, each
 * receiving the object and the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The listener's pointer events plus the start, moves and end of a drag.
/// </summary>
public class UGUIEventListenerContainDrag : UGUIEventListener, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void DragDelegate(GameObject go, PointerEventData eventData);

    public DragDelegate onDragStart;
    public DragDelegate onDrag;
    public DragDelegate onDragEnd;

    /// <summary>
    /// This hides the base Get instead of overriding it, so the type named at the call decides. The
    /// base Get still finds this component, because GetComponent matches derived types, but this
    /// Get on an object with only a plain base listener adds a second component.
    /// </summary>
    public new static UGUIEventListenerContainDrag Get(GameObject go)
    {
        UGUIEventListenerContainDrag listener = go.GetComponent<UGUIEventListenerContainDrag>();
        return listener ? listener : go.AddComponent<UGUIEventListenerContainDrag>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        onDragStart?.Invoke(gameObject, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        onDrag?.Invoke(gameObject, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        onDragEnd?.Invoke(gameObject, eventData);
    }
}
