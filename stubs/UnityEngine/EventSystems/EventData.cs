// Stand-in for UnityEngine.EventSystems' event data (BaseEventData, PointerEventData, RaycastResult) and handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public partial class BaseEventData
    {
        /// <summary>
        /// The EventSystem passed in is ignored here; Unity's BaseEventData keeps it and reads its
        /// input module and selected object through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    /// <summary>What the raycast hit: the graphic's object and its place in the draw order.</summary>
    public partial struct RaycastResult
    {
        public GameObject gameObject;
        public int sortingOrder;
        public int depth;
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        /// <summary>
        /// This constructor sets nothing, so useDragThreshold starts false here, unlike Unity,
        /// whose constructor sets it true (Left as button matches, being the enum's default).
        /// </summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; }

        public GameObject pointerEnter { get; set; }
        GameObject _press;
        public GameObject pointerPress { get => _press; set { if (_press == value) return; lastPress = _press; _press = value; } }
        public GameObject lastPress { get; private set; }
        public GameObject pointerDrag { get; set; }
        public List<GameObject> hovered { get; } = new List<GameObject>();
        public RaycastResult pointerCurrentRaycast { get; set; }

        /// <summary>Screen-space canvases here place the UI so that world = screen: no camera takes part.</summary>
        public Camera pressEventCamera => null;

        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;

        public override string ToString() =>
            $"position {position} delta {delta} press {(pointerPress ? pointerPress.name : "-")} drag {(pointerDrag ? pointerDrag.name : "-")} enter {(pointerEnter ? pointerEnter.name : "-")}";
    }
}
