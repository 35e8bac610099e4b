using UnityEngine;

namespace InputUtil
{
    /// <summary>
    /// Touches, with the mouse counted as one touch.
    /// </summary>
    public static class InputUtils
    {
        private static Vector3 lastPointerPosition;

        /// <summary>
        /// The back key (Escape on desktop, the Android back button) goes to the host as a
        /// back press. Called every frame by EternalGameObject.
        /// </summary>
        public static bool GetTouchEscape()
        {
            lastPointerPosition = Input.mousePosition;
            if (!Input.GetKeyDown(KeyCode.Escape)) return false;
            LorviVioManager.Instance.GameBackPress();
            return true;
        }

        /// <summary>
        /// Fingers on the screen; a pressed (or just released) mouse button counts as one.
        /// </summary>
        public static int GetTouchCount()
        {
            if (Input.touchCount > 0) return Input.touchCount;
            return Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) ? 1 : 0;
        }

        /// <summary>
        /// How far the pointer moved since the last frame (GetTouchEscape notes where it was).
        /// </summary>
        public static Vector2 GetTouchDeltaPosition(int index)
        {
            return Input.mousePosition - lastPointerPosition;
        }
    }
}
