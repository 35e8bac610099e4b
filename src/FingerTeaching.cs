/*
 * Drives a hand-pointer animation for tutorials: a single press, a release or a move, plus click
 * and drag gestures that repeat a set number of times before calling back. The press and release
 * animations are the first two CommonAnimation children of fingerState, found in Init. Chains are
 * built by setting each animation's end action to start the next one, and SinglePlayEnd counts the
 * finished cycles. PlayClick and PlayDrag reset the count and the type on each call, so only one
 * repeating gesture is tracked at a time.
 */
using UnityEngine;
using UnityEngine.Events;

public class FingerTeaching : MonoBehaviour
{
    public CommonAnimation fingerMoveAnim;

    public GameObject fingerState;

    CommonAnimation fingerDownAnim;
    CommonAnimation fingerUpAnim;
    int playCount = 0;
    int curPlayCount = 0;
    UnityEngine.Events.UnityAction callBack = null;

    public FINGERTYPE curFingetType = FINGERTYPE.NONE;//当前引导类型

    public enum FINGERTYPE
    {
        NONE,
        DOWN,
        UP,
        MOVE,
        CLICK,
        DRAG
    }

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (fingerState)
        {
            // Passing true includes inactive children. The first CommonAnimation found becomes the
            // press and the second the release, so anims must hold at least two entries.
            if (fingerDownAnim == null || fingerUpAnim == null)
            {
                CommonAnimation[] anims = fingerState.GetComponentsInChildren<CommonAnimation>(true);
                fingerDownAnim = anims[0];
                fingerUpAnim = anims[1];
            }
        }
    }

    /// <summary>
    /// 单次播放结束
    /// </summary>
    void SinglePlayEnd()
    {
        // Counted before checking, so playCount 2 ends after the second press.
        curPlayCount++;
        // Only CLICK and DRAG repeat. Any other type, which can be set through the public field,
        // calls back after a single cycle.
        switch (curFingetType)
        {
            case FINGERTYPE.CLICK:
                // playCount -1 loops without end and the callback never runs.
                if (playCount == -1)
                {
                    fingerDownAnim.Play();
                }
                else
                {
                    if (curPlayCount >= playCount)
                    {
                        if (callBack != null)
                        {
                            callBack();
                        }
                    }
                    else
                    {
                        fingerDownAnim.Play();
                    }
                }
                break;
            case FINGERTYPE.DRAG:
                // Replaying the press continues the drag because fingerDownAnim's end action is
                // still fingerMoveAnim.Play, set by PlayDrag's call to PlayDown.
                if (playCount == -1)
                {
                    fingerDownAnim.Play();
                }
                else
                {
                    if (curPlayCount >= playCount)
                    {
                        if (callBack != null)
                        {
                            callBack();
                        }
                    }
                    else
                    {
                        fingerDownAnim.Play();
                    }
                }
                break;
            default:
                if (callBack != null)
                {
                    callBack();
                }
                break;
        }
    }

    public void PlayDown(UnityEngine.Events.UnityAction _callback)
    {
        // This replaces any press end action set by PlayClick or PlayDrag, so a click or drag
        // chain in progress no longer continues from the press.
        fingerDownAnim.scaleEndAction = _callback;
        gameObject.SetActive(true);
        fingerDownAnim.Play();
    }

    public void PlayUp(UnityEngine.Events.UnityAction _callback)
    {
        fingerUpAnim.scaleEndAction = _callback;
        gameObject.SetActive(true);
        fingerUpAnim.Play();
    }

    public void PlayDown(Vector3 _pos, UnityEngine.Events.UnityAction _callback)
    {
        transform.position = _pos;
        PlayDown(_callback);
    }

    public void PlayUp(Vector3 _pos, UnityEngine.Events.UnityAction _callback)
    {
        transform.position = _pos;
        PlayUp(_callback);
    }

    public void PlayMove(Vector3 _from, Vector3 _to, float _time, UnityEngine.Events.UnityAction _callback)
    {
        transform.position = _from;
        // The path is rebuilt as exactly two points, from then to, so an earlier path never
        // carries over.
        fingerMoveAnim.pointList.Clear();
        fingerMoveAnim.pointList.Add(_from);
        fingerMoveAnim.pointList.Add(_to);
        fingerMoveAnim.pointEndAction = _callback;
        fingerMoveAnim.pointTime = _time;
        gameObject.SetActive(true);
        fingerMoveAnim.Play();
    }

    public void PlayClick(int _playCount, UnityEngine.Events.UnityAction _callback)
    {
        curFingetType = FINGERTYPE.CLICK;
        playCount = _playCount;
        curPlayCount = 0;
        callBack = null;
        // A count of zero calls back at once without showing the finger. For example, PlayClick(2,
        // cb) plays press, release, press, release and then runs cb, because curPlayCount reaches
        // 2 on the second release.
        if (_playCount == 0)
        {
            _callback();
        }
        else
        {
            callBack = _callback;
            // The press end starts the release, and the release end counts the cycle, which forms
            // the repeat loop.
            fingerDownAnim.scaleEndAction = delegate()
            {
                fingerUpAnim.Play();
            };
            fingerUpAnim.scaleEndAction = SinglePlayEnd;
            gameObject.SetActive(true);
            fingerDownAnim.Play();
        }
    }

    public void PlayClick(Vector3 _pos, int _playCount, UnityEngine.Events.UnityAction _callback)
    {
        transform.position = _pos;
        PlayClick(_playCount, _callback);
    }

    public void PlayDrag(Vector3 _from, Vector3 _to, int _playCount, UnityEngine.Events.UnityAction _callback)
    {
        curFingetType = FINGERTYPE.DRAG;
        playCount = _playCount;
        curPlayCount = 0;
        // Cleared first so the callback of an earlier drag hint cannot run.
        callBack = null;
        if (_playCount == 0)
        {
            _callback();
        }
        else
        {
            callBack = _callback;
            transform.position = _from;
            fingerMoveAnim.pointList.Clear();
            fingerMoveAnim.pointList.Add(_from);
            fingerMoveAnim.pointList.Add(_to);
            fingerMoveAnim.pointEndAction = delegate()
            {
                PlayUp(SinglePlayEnd);
            };
            gameObject.SetActive(true);
            // Each cycle runs press, then the move from _from to _to, then release, which ends in
            // SinglePlayEnd.
            PlayDown(fingerMoveAnim.Play);
        }
    }
}
