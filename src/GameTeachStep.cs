/*
 * Runs one step of a teaching sequence: it shows a tips object after an optional intro animation
 * and keeps that tip shaking on a repeating delay. On a click of trigger it hides itself and
 * activates nextStep, or closes the teaching when there is none. isDone gates both the tips and
 * moving on, and DoneState changes it while showing or hiding the tips to match. A caller's
 * delayed action and the shake delay run as separate coroutines, so each can be stopped on its
 * own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameTeachStep : MonoBehaviour
{
    /// <summary>
    /// 是否完成状态
    /// </summary>
    public bool isDone = true;
    /// <summary>
    /// 触发GameObject
    /// </summary>
    public GameObject trigger;
    /// <summary>
    /// 提示GameObjct
    /// </summary>
    public GameObject nextTips;
    /// <summary>
    /// 提示Anim
    /// </summary>
    private CommonAnimation tipsShakeAnim = null;
    /// <summary>
    /// 下一步教学预设
    /// </summary>
    public GameTeachStep nextStep;
    public bool DoneState
    {
        set
        {
            this.isDone = value;
            SetDoneState();
        }
        get
        {
            return isDone;
        }
    }
    /// <summary>
    /// 显示提示的动画
    /// </summary>
    public CommonAnimation FristTipsAnim;
    /// <summary>
    /// 延时协程A
    /// </summary>
    private Coroutine coroutine = null;
    /// <summary>
    /// 延时协程B
    /// </summary>
    private Coroutine shakeCoroutine = null;

    /// <summary>
    /// 注入访问教学父级
    /// </summary>
    [HideInInspector]
    public BaseGameTeaching Main = null;
    public virtual void Awake()
    {
        if (trigger)
        {
            UGUIEventListener.Get(trigger).onClick = NextStep;
        }
        if(nextTips != null)
        {
            nextTips.SetActive(false);
            tipsShakeAnim = nextTips.GetComponent<CommonAnimation>();
            if (tipsShakeAnim != null)
            {
                // Each time the shake ends, DelayShakeNextTips waits 3 seconds and plays it again,
                // so the tip keeps shaking until the step is left.
                tipsShakeAnim.angleEndAction = DelayShakeNextTips;
            }
        }
        if (FristTipsAnim != null)
        {
            // The tips wait for the intro's scale animation to end; with no intro they show at
            // once.
            FristTipsAnim.scaleEndAction = ShowNextTips;
            FristTipsAnim.Play();
        }
        else
        {
            ShowNextTips();
        }
    }
    /// <summary>
    /// 显示结语
    /// </summary>
    private void ShowNextTips()
    {
        // Tips show here only when nextTips has a shake animation and the step is already done;
        // otherwise a later DoneState = true shows them.
        if (tipsShakeAnim != null)
        {
            if (isDone)
            {
                nextTips.SetActive(true);
                tipsShakeAnim.Play();
            }
        }
    }
    /// <summary>
    /// 玩家继续教学
    /// </summary>
    /// <param name="go"></param>
    private void NextStep(GameObject go)
    {
        NextStep();
    }
    /// <summary>
    /// 玩家继续教学
    /// </summary>
    public virtual void NextStep()
    {
        // Clicks before the step is done are ignored.
        if (!isDone) return;
        // Both delays are stopped and their handles cleared before the step is hidden, so later
        // checks against them see nothing running.
        if (shakeCoroutine != null)
        {
            StopCoroutine(shakeCoroutine);
            shakeCoroutine = null;
        }
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
        if (nextStep != null)
        {
            nextStep.gameObject.SetActive(true);
        }
        else
        {
            GameTeachingNode.CloseGameTeaching(true);
        }
    }
    /// <summary>
    /// 停止延时动作开启
    /// </summary>
    public void StopDelayAction()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }
    /// <summary>
    /// 给某个节点添加延时动作
    /// </summary>
    /// <param name="_time"></param>
    public void DelayCallBack(float _time, UnityAction _callBack = null)
    {
        // Only the latest handle is kept, and that is the one StopDelayAction stops.
        coroutine = StartCoroutine(DelayAction(_time, _callBack));
    }
    /// <summary>
    /// 延时动作协程
    /// </summary>
    /// <param name="_time"></param>
    /// <param name="_callBack"></param>
    /// <returns></returns>
    private IEnumerator DelayAction(float _time, UnityAction _callBack = null)
    {
        yield return WaitForUtils.WaitForSecondsRealtime(_time);
        if (_callBack != null)
        {
            _callBack();
        }
    }
    /// <summary>
    /// 晃动结语提示
    /// </summary>
    private void DelayShakeNextTips()
    {
        // Stopping any pending wait first keeps a single shake delay running.
        if (shakeCoroutine != null)
        {
            StopCoroutine(shakeCoroutine);
            shakeCoroutine = null;
        }
        shakeCoroutine = StartCoroutine(DelayAction(3, () =>
        {
            this.tipsShakeAnim.Play();
        }));
    }
    private void SetDoneState()
    {
        if(nextTips)
        {
            // Setting false hides the tips; setting true shows them and restarts the shake.
            nextTips.SetActive(isDone);
            if (isDone)
            {
                if (tipsShakeAnim)
                {
                    tipsShakeAnim.Play();
                }
            }            
        }
    }
}
