using UnityEngine;

public static class UGUIEventListenerExtension
{
    /// <summary>
    /// go.Get() is UGUIEventListener.Get(go).
    /// </summary>
    public static UGUIEventListener Get(this GameObject go)
    {
        return UGUIEventListener.Get(go);
    }
}
