using UnityEngine;

/// <summary>
/// What coroutines yield to wait.
/// </summary>
public static class WaitForUtils
{
    /// <summary>
    /// Yielding this (null) waits one frame.
    /// </summary>
    public static readonly object WaitFrame = null;

    public static WaitForSeconds WaitForSecond(float seconds)
    {
        return new WaitForSeconds(seconds);
    }

    public static WaitForSecondsRealtime WaitForSecondsRealtime(float seconds)
    {
        return new WaitForSecondsRealtime(seconds);
    }
}
