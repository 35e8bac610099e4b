// Stand-in for UnityEngine.UI.ScrollRect: dragging, inertia and elastic pull-back of the content, onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public partial class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public partial class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform m_Content;
        bool m_Horizontal = true;
        bool m_Vertical = true;
        MovementType m_MovementType = MovementType.Elastic;
        float m_Elasticity = 0.1f;
        bool m_Inertia = true;
        float m_DecelerationRate = 0.135f;
        RectTransform m_Viewport;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [NonSerialized] Vector2 _pointerStart, _contentStart, _velocity, _prevPosition;
        [NonSerialized] bool _dragging;
        [NonSerialized] Rect _viewBounds, _contentBounds, _prevViewBounds, _prevContentBounds;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public bool inertia { get => m_Inertia; set => m_Inertia = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        protected RectTransform viewRect => m_Viewport ? m_Viewport : (RectTransform)transform;

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => NormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => NormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        /// <summary>0 when the content's start (left, bottom) is at the view's, 1 when its end is; beyond when pulled past.</summary>
        float NormalizedPosition(int axis)
        {
            UpdateBounds();
            float content = Layouts.Of(_contentBounds.size, axis), view = Layouts.Of(_viewBounds.size, axis);
            float viewMin = Layouts.Of(_viewBounds.min, axis), contentMin = Layouts.Of(_contentBounds.min, axis);
            if (content <= view + 1e-5f) return viewMin > contentMin ? 1 : 0;
            return (viewMin - contentMin) / (content - view);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (!m_Content) return;
            // Reads the bounds without first forcing a pending layout; Unity's setter does force
            // it, as its LateUpdate does.
            UpdateBounds();
            float hidden = Layouts.Of(_contentBounds.size, axis) - Layouts.Of(_viewBounds.size, axis);
            float contentMin = Layouts.Of(_viewBounds.min, axis) - value * hidden;
            var pos = m_Content.anchoredPosition;
            float target = Layouts.Of(pos, axis) + contentMin - Layouts.Of(_contentBounds.min, axis);
            if (Mathf.Abs(Layouts.Of(pos, axis) - target) <= 0.01f) return;
            m_Content.anchoredPosition = Layouts.With(pos, axis, target);
            _velocity = Layouts.With(_velocity, axis, 0);
            UpdateBounds();
        }

        public virtual void StopMovement() => _velocity = Vector2.zero;

        protected override void OnEnable() { base.OnEnable(); UpdateBounds(); UpdatePrevData(); }
        protected override void OnDisable() { _dragging = false; _velocity = Vector2.zero; base.OnDisable(); }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) _velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !m_Content) return;
            UpdateBounds();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out _pointerStart);
            _contentStart = m_Content.anchoredPosition;
            _dragging = true;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) _dragging = false;
        }

        /// <summary>The content follows the pointer; past its bounds an elastic view gives way less and less.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var cursor)) return;
            UpdateBounds();
            var position = _contentStart + (cursor - _pointerStart);
            var offset = CalculateOffset(position - m_Content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                if (offset.x != 0) position.x -= RubberDelta(offset.x, _viewBounds.size.x);
                if (offset.y != 0) position.y -= RubberDelta(offset.y, _viewBounds.size.y);
            }
            SetContentAnchoredPosition(position);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            if (position != m_Content.anchoredPosition) { m_Content.anchoredPosition = position; UpdateBounds(); }
        }

        /// <summary>Each frame: after a drag the content glides (inertia) or springs back inside (elastic); while
        /// dragging the velocity follows the pointer; onValueChanged is raised when the content or view moved.</summary>
        protected virtual void LateUpdate()
        {
            if (!m_Content) return;
            // Bounds are read as the layout last left them. Unity's ScrollRect first forces a
            // canvas update (Canvas.ForceUpdateCanvases) when its own layout has not been rebuilt
            // yet and no layout pass is running, so content resized earlier in the frame can still
            // show its old size here.
            UpdateBounds();
            float dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            if (!_dragging && (offset != Vector2.zero || _velocity != Vector2.zero))
            {
                var position = m_Content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    float off = Layouts.Of(offset, axis), v = Layouts.Of(_velocity, axis), p = Layouts.Of(position, axis);
                    if (m_MovementType == MovementType.Elastic && off != 0)
                    {
                        p = SmoothDamp(p, p + off, ref v, m_Elasticity, dt);
                        if (Mathf.Abs(v) < 1) v = 0;
                    }
                    else if (m_Inertia)
                    {
                        v *= (float)Math.Pow(m_DecelerationRate, dt);
                        if (Mathf.Abs(v) < 1) v = 0;
                        p += v * dt;
                    }
                    else v = 0;
                    position = Layouts.With(position, axis, p);
                    _velocity = Layouts.With(_velocity, axis, v);
                }
                if (m_MovementType == MovementType.Clamped) position += CalculateOffset(position - m_Content.anchoredPosition);
                SetContentAnchoredPosition(position);
            }
            if (_dragging && m_Inertia && dt > 0)
            {
                var now = (m_Content.anchoredPosition - _prevPosition) / dt;
                _velocity = _velocity + (now - _velocity) * Mathf.Clamp01(dt * 10);
            }
            if (_viewBounds != _prevViewBounds || _contentBounds != _prevContentBounds || m_Content.anchoredPosition != _prevPosition)
            {
                m_OnValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }
        }

        void UpdatePrevData()
        {
            _prevPosition = m_Content ? m_Content.anchoredPosition : Vector2.zero;
            _prevViewBounds = _viewBounds;
            _prevContentBounds = _contentBounds;
        }

        /// <summary>The view's rect and the content's bounds in the view's space; content smaller than the view counts
        /// as the view's size, placed by its pivot.</summary>
        protected void UpdateBounds()
        {
            _viewBounds = viewRect.rect;
            if (!m_Content) { _contentBounds = default; return; }
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
            foreach (var c in corners)
            {
                var p = viewRect.InverseTransformPoint(c);
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            var size = max - min;
            var center = (min + max) / 2;
            var excess = _viewBounds.size - size;
            if (excess.x > 0) { center.x -= excess.x * (m_Content.pivot.x - 0.5f); size.x = _viewBounds.width; }
            if (excess.y > 0) { center.y -= excess.y * (m_Content.pivot.y - 0.5f); size.y = _viewBounds.height; }
            _contentBounds = new Rect(center - size / 2, size);
        }

        /// <summary>How far the content, moved by delta, would have to move back to cover the view (none when free).</summary>
        Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted) return offset;
            var min = _contentBounds.min + delta;
            var max = _contentBounds.max + delta;
            if (m_Horizontal)
            {
                float maxOffset = _viewBounds.xMax - max.x, minOffset = _viewBounds.xMin - min.x;
                if (minOffset < -0.001f) offset.x = minOffset;
                else if (maxOffset > 0.001f) offset.x = maxOffset;
            }
            if (m_Vertical)
            {
                float maxOffset = _viewBounds.yMax - max.y, minOffset = _viewBounds.yMin - min.y;
                if (maxOffset > 0.001f) offset.y = maxOffset;
                else if (minOffset < -0.001f) offset.y = minOffset;
            }
            return offset;
        }

        static float RubberDelta(float over, float viewSize) => (1 - 1 / (Mathf.Abs(over) * 0.55f / viewSize + 1)) * viewSize * Math.Sign(over);

        /// <summary>A critically damped spring towards the target (Unity's SmoothDamp).</summary>
        static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float dt)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime, x = omega * dt;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (velocity + omega * change) * dt;
            velocity = (velocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (target - current > 0f == output > target) { output = target; velocity = dt > 0 ? (output - target) / dt : 0; }
            return output;
        }
    }
}
