// Stand-in for UnityEngine.UI.CanvasScaler: the root canvas's scale factor from the screen size.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public partial class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }

        ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        float m_ScaleFactor = 1f;
        Vector2 m_ReferenceResolution = new Vector2(800, 600);
        ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        float m_MatchWidthOrHeight;

        public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
        public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }
        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = Mathf.Clamp01(value); }

        protected override void OnEnable() { base.OnEnable(); Handle(); }

        protected override void OnDisable()
        {
            var canvas = GetComponent<Canvas>();
            if (canvas != null) canvas.scaleFactor = 1f;
            base.OnDisable();
        }

        protected virtual void Update() => Handle();

        protected virtual void Handle()
        {
            var canvas = GetComponent<Canvas>();
            // A world-space canvas is left untouched here, while Unity's scaler sets its scale
            // factor from the dynamic pixels per unit.
            if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace) return;
            canvas.scaleFactor = m_UiScaleMode == ScaleMode.ConstantPixelSize ? m_ScaleFactor : ScreenSizeScale();
        }

        float ScreenSizeScale()
        {
            float w = Screen.width / m_ReferenceResolution.x, h = Screen.height / m_ReferenceResolution.y;
            switch (m_ScreenMatchMode)
            {
                case ScreenMatchMode.Expand: return Mathf.Min(w, h);
                case ScreenMatchMode.Shrink: return Mathf.Max(w, h);
                default: return (float)Math.Pow(2, Mathf.Lerp((float)Math.Log2(w), (float)Math.Log2(h), m_MatchWidthOrHeight));
            }
        }
    }
}
