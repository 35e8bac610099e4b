/*
 * Static helpers: a debug log gated by a flag on EternalGameObject.Instance, a platform name for
 * the running device, and an extension method that moves a UI object under a parent and resets its
 * RectTransform layout, either to zero or to match a prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public static class FrameworkNecessaryUtils
{

    public static void Log(object message)
    {
        // The flag is read on every call, so toggling isDebugLog takes effect immediately.
        if (EternalGameObject.Instance.isDebugLog)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Determines if Android or iOS, defaults Android.
    /// </summary>
    /// <returns>The current platform.</returns>
    public static string GetCurrentPlatform()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "iOS";
        }
        // Every other platform, including the editor and desktop players, also gets "Android".
        return "Android";
    }

    /// <summary>
    /// Attaches the and reset.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="prefab">Prefab.</param>
    public static void AttachAndReset(this GameObject go, Transform parent, GameObject prefab = null)
    {
        RectTransform uiGameObject = go.transform as RectTransform;
        // An object without a RectTransform is left untouched and is not even reparented.
        if (uiGameObject)
        {
            // SetParent keeps world position, but local position and scale are overwritten right
            // after.
            uiGameObject.SetParent(parent);
            uiGameObject.localPosition = Vector3.zero;
            uiGameObject.localScale = Vector3.one;
            if (prefab == null)
            {
                uiGameObject.sizeDelta = Vector2.zero;
                uiGameObject.localPosition = Vector2.zero;
                // Offsets are written last, so they set the final edges relative to the anchors.
                uiGameObject.offsetMax = Vector2.zero;
                uiGameObject.offsetMin = Vector2.zero;
            }
            else
            {
                RectTransform uiPrefab = prefab.transform as RectTransform;
                // A prefab without a RectTransform leaves only the parent, position and scale
                // reset.
                if (uiPrefab)
                {
                    uiGameObject.sizeDelta = uiPrefab.sizeDelta;
                    uiGameObject.localPosition = uiPrefab.localPosition;
                    uiGameObject.offsetMax = uiPrefab.offsetMax;
                    uiGameObject.offsetMin = uiPrefab.offsetMin;
                }
            }
        }
    }

}
