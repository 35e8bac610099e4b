// Stand-in for the player's mouse (the EventSystem's input module): clicks, presses, releases and drags fed by the host.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The pointer is put on an object's rect centre (screen-space canvases: world = screen) and what it hits is the
    /// topmost raycast-target graphic at or below the object (see Hit). The handler of an event is
    /// found by bubbling up from the hit; an object whose Selectable is not interactable, or which sits in a
    /// CanvasGroup with interactable off, swallows the event; a CanvasGroup with blocksRaycasts off is not hit.
    /// Input.mousePosition and the Mouse0 button follow the pointer.
    /// </summary>
    public static class PointerInput
    {
        /// <summary>Moves in a drag, one frame each.</summary>
        public const int DragSteps = 5;

        /// <summary>Press and release on the object; true when a click handler took it.</summary>
        public static bool Click(GameObject go)
        {
            Down(go);
            return Up(go);
        }

        /// <summary>Press on the object; true when a handler took the press (or a drag may start).</summary>
        public static bool Down(GameObject go)
        {
            var d = Pointer();
            var hit = Hit(go);
            MoveTo(d, ScreenPoint(go), hit);
            Input.PressKey(KeyCode.Mouse0);
            d.eligibleForClick = true;
            d.delta = Vector2.zero;
            d.dragging = false;
            d.useDragThreshold = true;
            d.pressPosition = d.position;

            var press = Handler<IPointerDownHandler>(hit);
            if (press != null) ExecuteEvents.Execute(press, d, ExecuteEvents.pointerDownHandler);
            else press = Handler<IPointerClickHandler>(hit);
            float time = Time.unscaledTime;
            d.clickCount = press != null && press == d.lastPress && time - d.clickTime < 0.3f ? d.clickCount + 1 : 1;
            d.clickTime = time;
            d.pointerPress = press;

            d.pointerDrag = Handler<IDragHandler>(hit);
            if (d.pointerDrag != null) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.initializePotentialDrag);
            return press != null || d.pointerDrag != null;
        }

        /// <summary>Release over the object: up to what was pressed, click if it is the same handler, drop if dragging;
        /// true when a click or drop handler took it.</summary>
        public static bool Up(GameObject go)
        {
            var d = Pointer();
            var hit = Hit(go);
            MoveTo(d, ScreenPoint(go), hit);
            Input.ReleaseKey(KeyCode.Mouse0);
            bool took = false;
            if (d.pointerPress != null) ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
            var click = Handler<IPointerClickHandler>(hit);
            if (d.pointerPress != null && d.pointerPress == click && d.eligibleForClick)
                took = ExecuteEvents.Execute(click, d, ExecuteEvents.pointerClickHandler);
            else if (d.pointerDrag != null && d.dragging && Handler<IDropHandler>(hit) is GameObject drop)
                took = ExecuteEvents.Execute(drop, d, ExecuteEvents.dropHandler);
            d.eligibleForClick = false;
            d.pointerPress = null;
            if (d.pointerDrag != null && d.dragging) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
            d.dragging = false;
            d.pointerDrag = null;
            return took;
        }

        /// <summary>Press on from, move in DragSteps steps to to (one Engine.Frame after the press and after each step,
        /// hitting what is under the pointer on the way and to at the end), release on to. True when a drag began.</summary>
        public static bool Drag(GameObject from, GameObject to)
        {
            var d = Pointer();
            Down(from);
            Engine.Frame();
            Vector2 start = d.position, end = ScreenPoint(to);
            bool began = false;
            for (int i = 1; i <= DragSteps; i++)
            {
                var pos = start + (end - start) * (i / (float)DragSteps);
                MoveTo(d, pos, i == DragSteps ? Hit(to) : Top(pos));
                began |= DragStep(d);
                Engine.Frame();
            }
            Up(to);
            return began;
        }

        /// <summary>A move while pressed: begin the drag past the threshold (the press then ends without a click), drag.</summary>
        static bool DragStep(PointerEventData d)
        {
            if (!d.IsPointerMoving() || d.pointerDrag == null) return false;
            bool began = false;
            int threshold = EventSystem.current.pixelDragThreshold;
            if (!d.dragging && (!d.useDragThreshold || (d.pressPosition - d.position).sqrMagnitude >= threshold * threshold))
            {
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
                d.dragging = began = true;
            }
            if (!d.dragging) return false;
            if (d.pointerPress != d.pointerDrag)
            {
                if (d.pointerPress != null) ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                d.eligibleForClick = false;
                d.pointerPress = null;
            }
            ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
            return began;
        }

        static PointerEventData Pointer()
        {
            var es = EventSystem.Ensure();
            return es._mouse ??= new PointerEventData(es) { button = PointerEventData.InputButton.Left };
        }

        /// <summary>The point the pointer goes to on an object: its rect's centre (else its position), in screen pixels.</summary>
        static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform rt) return RectTransformUtility.WorldToScreenPoint(null, rt.TransformPoint(rt.rect.center));
            return RectTransformUtility.WorldToScreenPoint(null, go.transform.position);
        }

        /// <summary>What the pointer hits on an object: the topmost raycast-target graphic at or below it under the
        /// point; else (rects placed loosely) the object's own graphic, else the topmost one below it; none when the
        /// object is inactive or has no such graphic.</summary>
        static GameObject Hit(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return null;
            var point = ScreenPoint(go);
            var inside = EventSystem.Raycast(point, go.transform, true);
            if (inside.Count > 0) return inside[0].gameObject;
            var g = go.GetComponent<Graphic>();
            if (g != null && g.IsRaycastable()) return go;
            var any = EventSystem.Raycast(point, go.transform, false);
            return any.Count > 0 ? any[0].gameObject : null;
        }

        /// <summary>What the pointer hits at a point of the screen: the topmost raycast-target graphic.</summary>
        static GameObject Top(Vector2 point)
        {
            var hits = EventSystem.Raycast(point, null, true);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }

        /// <summary>The object that handles T for a hit: the first up the hierarchy with a handler, or none when that
        /// object does not take input (a Selectable not interactable, or a CanvasGroup with interaction off).</summary>
        static GameObject Handler<T>(GameObject hit) where T : IEventSystemHandler
        {
            var handler = ExecuteEvents.GetEventHandler<T>(hit);
            if (handler == null || !CanvasGroup.Allows(handler.transform, false)) return null;
            foreach (var s in handler.GetComponents<Selectable>())
                if (s.isActiveAndEnabled && !s.IsInteractable()) return null;
            return handler;
        }

        /// <summary>Puts the pointer at a point over a hit: position, delta, the mouse, and pointer exit / enter along
        /// the hierarchies left and entered (up to their common parent).</summary>
        static void MoveTo(PointerEventData d, Vector2 point, GameObject hit)
        {
            d.delta = point - d.position;
            d.position = point;
            Input.mousePosition = point;
            d.pointerCurrentRaycast = hit == null ? default : new RaycastResult { gameObject = hit, sortingOrder = Canvas.SortingOrderOf(hit.transform) };

            if (hit == null || d.pointerEnter == null)
            {
                foreach (var h in d.hovered.ToArray()) ExecuteEvents.Execute(h, d, ExecuteEvents.pointerExitHandler);
                d.hovered.Clear();
                if (hit == null) { d.pointerEnter = null; return; }
            }
            if (d.pointerEnter == hit) return;
            Transform common = null;
            for (var t = d.pointerEnter ? d.pointerEnter.transform : null; t != null && common == null; t = t.parent)
                if (hit.transform.IsChildOf(t)) common = t;
            for (var t = d.pointerEnter ? d.pointerEnter.transform : null; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
                d.hovered.Remove(t.gameObject);
            }
            d.pointerEnter = hit;
            for (var t = hit.transform; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
                d.hovered.Add(t.gameObject);
            }
        }
    }
}
