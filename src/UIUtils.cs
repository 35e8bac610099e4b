using System;
using System.Collections;
using UnityEngine;

public static class UIUtils
{
    /// <summary>
    /// Runs action after seconds, as a coroutine on EternalGameObject.Instance (so it stops
    /// with that object, and that object can stop it). action may be null.
    /// </summary>
    public static Coroutine DelayExecuteAction(float seconds, Action action)
    {
        return EternalGameObject.Instance.StartCoroutine(Delay(seconds, action));
    }

    private static IEnumerator Delay(float seconds, Action action)
    {
        yield return WaitForUtils.WaitForSecond(seconds);
        action?.Invoke();
    }

    /// <summary>
    /// Destroys every child, at the end of the frame as Destroy does.
    /// </summary>
    public static void DestroyChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
    }

    public static void SetAllChildrenActive(Transform parent, bool active)
    {
        for (int i = 0; i < parent.childCount; i++)
            parent.GetChild(i).gameObject.SetActive(active);
    }
}
