using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Lists of moves, turns, fades and scalings; the entries of one list play one after
/// another, the lists at the same time. lastEndAction runs when what was played is done. Plays all
/// when enabled (unless playOnEnable is off).
/// </summary>
public class CommonAnimationNew : MonoBehaviour
{
    public bool playOnEnable = true;
    /// <summary>
    /// Hides the object once everything has played, so the next SetActive(true) plays it again.
    /// </summary>
    public bool hideOnEnd;
    /// <summary>
    /// pointList entries hold world positions instead of local ones.
    /// </summary>
    public bool worldSpace;

    public List<PointAnimation> pointAnimationList = new List<PointAnimation>();
    public List<AngleAnimation> angleAnimationList = new List<AngleAnimation>();
    public List<AlphaAnimation> alphaAnimationList = new List<AlphaAnimation>();
    public List<ScaleAnimation> scaleAnimationList = new List<ScaleAnimation>();

    public UnityAction lastEndAction;

    private int playId;
    private int playing;

    private void OnEnable()
    {
        if (playOnEnable) PlayAll();
    }

    public void PlayAll()
    {
        int id = Restart();
        if (id < 0) return;
        Run(id, pointAnimationList.ConvertAll(p => (p.pointList, p.playTime)), () => worldSpace ? transform.position : transform.localPosition, v => { if (worldSpace) transform.position = v; else transform.localPosition = v; });
        Run(id, angleAnimationList.ConvertAll(a => (a.angleList, a.playTime)), () => transform.localEulerAngles, v => transform.localEulerAngles = v);
        Run(id, alphaAnimationList.ConvertAll(a => (a.alphaList.ConvertAll(x => new Vector3(x, 0)), a.playTime)), () => new Vector3(CommonAnimation.GetAlpha(gameObject), 0), v => CommonAnimation.SetAlpha(gameObject, v.x));
        Run(id, scaleAnimationList.ConvertAll(s => (s.scaleList, s.playTime)), () => transform.localScale, v => transform.localScale = v);
    }

    /// <summary>
    /// Plays every scale entry in turn.
    /// </summary>
    public void PlayScale()
    {
        int id = Restart();
        if (id >= 0) Run(id, scaleAnimationList.ConvertAll(s => (s.scaleList, s.playTime)), () => transform.localScale, v => transform.localScale = v);
    }

    public void PlayScale(int index)
    {
        int id = Restart();
        if (id >= 0) Run(id, new List<(List<Vector3>, float)> { (scaleAnimationList[index].scaleList, scaleAnimationList[index].playTime) }, () => transform.localScale, v => transform.localScale = v);
    }

    public void PlayAngle(int index)
    {
        int id = Restart();
        if (id >= 0) Run(id, new List<(List<Vector3>, float)> { (angleAnimationList[index].angleList, angleAnimationList[index].playTime) }, () => transform.localEulerAngles, v => transform.localEulerAngles = v);
    }

    /// <summary>
    /// Stops what is playing; the id of the new run, or -1 when this cannot play now.
    /// </summary>
    private int Restart()
    {
        playId++;
        playing = 0;
        StopAllCoroutines();
        return isActiveAndEnabled ? playId : -1;
    }

    private void Run(int id, List<(List<Vector3> values, float time)> entries, Func<Vector3> get, Action<Vector3> set)
    {
        playing++;
        StartCoroutine(Sequence(id, entries, get, set));
    }

    private IEnumerator Sequence(int id, List<(List<Vector3> values, float time)> entries, Func<Vector3> get, Action<Vector3> set)
    {
        // An empty list still takes a frame, so lastEndAction never runs inside the call that plays.
        if (entries.Count == 0) yield return null;
        foreach (var (values, time) in entries)
        {
            var list = new List<Vector3>(values);
            yield return CommonAnimation.Tween(list, list.Count > 1 ? time / (list.Count - 1) : time, get, set);
        }
        if (id != playId || --playing > 0) yield break;
        lastEndAction?.Invoke();
        if (id == playId && hideOnEnd) gameObject.SetActive(false);
    }
}

/// <summary>
/// Positions passed through in playTime seconds.
/// </summary>
[Serializable]
public class PointAnimation
{
    public List<Vector3> pointList = new List<Vector3>();
    public float playTime = 0.3f;
}

/// <summary>
/// Euler angles passed through in playTime seconds.
/// </summary>
[Serializable]
public class AngleAnimation
{
    public List<Vector3> angleList = new List<Vector3>();
    public float playTime = 0.3f;
}

/// <summary>
/// Alpha values passed through in playTime seconds.
/// </summary>
[Serializable]
public class AlphaAnimation
{
    public List<float> alphaList = new List<float>();
    public float playTime = 0.3f;
}

/// <summary>
/// Scales passed through in playTime seconds.
/// </summary>
[Serializable]
public class ScaleAnimation
{
    public List<Vector3> scaleList = new List<Vector3>();
    public float playTime = 0.3f;
}
