using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Moves, turns, scales and fades this object through lists of values, one step of
/// xxxTime seconds between neighbours. Each part that is switched on plays at the same time and
/// runs its end action when done; lastEndAction runs when all are done. Plays when enabled.
/// </summary>
public class CommonAnimation : MonoBehaviour
{
    /// <summary>
    /// Forward plays the lists first to last, backward last to first.
    /// </summary>
    public bool isFoward = true;
    public bool playOnEnable = true;
    /// <summary>
    /// Hides the object once everything has played, so the next SetActive(true) plays it again.
    /// </summary>
    public bool hideOnEnd;
    /// <summary>
    /// pointList holds world positions instead of local ones.
    /// </summary>
    public bool worldSpace;

    public bool point;
    public float pointTime = 0.3f;
    public List<Vector3> pointList = new List<Vector3>();
    public UnityAction pointEndAction;

    public bool angle;
    public float angleTime = 0.3f;
    public List<Vector3> angleList = new List<Vector3>();
    public UnityAction angleEndAction;

    public bool scale;
    public float scaleTime = 0.3f;
    public List<Vector3> scaleList = new List<Vector3>();
    public UnityAction scaleEndAction;

    public bool alpha;
    public float alphaTime = 0.3f;
    /// <summary>
    /// Seconds before the fade starts.
    /// </summary>
    public float alphaDelayTime;
    public List<float> alphaList = new List<float>();
    public UnityAction alphaEndAction;

    public UnityAction lastEndAction;

    private int playId;
    private int playing;

    private void OnEnable()
    {
        if (playOnEnable) Play();
    }

    public void Play()
    {
        Stop();
        if (!isActiveAndEnabled) return;
        int id = playId;
        playing = 0;
        if (point) Run(id, pointList, pointTime, 0, () => worldSpace ? transform.position : transform.localPosition, v => { if (worldSpace) transform.position = v; else transform.localPosition = v; }, () => pointEndAction);
        if (angle) Run(id, angleList, angleTime, 0, () => transform.localEulerAngles, v => transform.localEulerAngles = v, () => angleEndAction);
        if (scale) Run(id, scaleList, scaleTime, 0, () => transform.localScale, v => transform.localScale = v, () => scaleEndAction);
        if (alpha) Run(id, alphaList.ConvertAll(a => new Vector3(a, 0)), alphaTime, alphaDelayTime, () => new Vector3(GetAlpha(gameObject), 0), v => SetAlpha(gameObject, v.x), () => alphaEndAction);
    }

    public void Stop()
    {
        playId++;
        StopAllCoroutines();
    }

    private void Run(int id, List<Vector3> values, float stepTime, float delay, Func<Vector3> get, Action<Vector3> set, Func<UnityAction> end)
    {
        playing++;
        var list = new List<Vector3>(values);
        if (!isFoward) list.Reverse();
        StartCoroutine(Part(id, list, stepTime, delay, get, set, end));
    }

    private IEnumerator Part(int id, List<Vector3> list, float stepTime, float delay, Func<Vector3> get, Action<Vector3> set, Func<UnityAction> end)
    {
        if (delay > 0) yield return new WaitForSeconds(delay);
        yield return Tween(list, stepTime, get, set);
        end()?.Invoke();
        // An end action that plays this again has started a new run; this one is over.
        if (id != playId) yield break;
        if (--playing > 0) yield break;
        lastEndAction?.Invoke();
        if (id == playId && hideOnEnd) gameObject.SetActive(false);
    }

    /// <summary>
    /// Goes through the values, stepTime seconds from each to the next (a single value is reached
    /// from where the object is). Takes at least one frame.
    /// </summary>
    internal static IEnumerator Tween(List<Vector3> list, float stepTime, Func<Vector3> get, Action<Vector3> set)
    {
        if (list.Count == 1) list.Insert(0, get());
        if (list.Count == 0) yield return null;
        else set(list[0]);
        for (int i = 1; i < list.Count; i++)
        {
            float t = 0;
            do
            {
                yield return null;
                t += Time.deltaTime;
                set(Vector3.Lerp(list[i - 1], list[i], stepTime > 0 ? Mathf.Min(t / stepTime, 1) : 1));
            } while (t < stepTime);
        }
    }

    internal static float GetAlpha(GameObject go)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        return graphic ? graphic.color.a : 1;
    }

    internal static void SetAlpha(GameObject go, float value)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        if (!graphic) return;
        Color color = graphic.color;
        color.a = value;
        graphic.color = color;
    }
}
