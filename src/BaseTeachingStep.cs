/*
 * Runs one tutorial step. Init sets the callback and the IsCan flag, and it can wire a click on
 * the trigger object. Once IsCan allows it, that click either runs the supplied callback or calls
 * Next, which hides this step and reveals the teaching's following step. Setting IsCan true also
 * starts a repeating hint animation, and GameSettleInfo reports the finished tutorial as settled
 * game results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;

public class BaseTeachingStep : MonoBehaviour
{
    public int Index;
    public GameObject trigger;//触发事件的对象
    public CommonAnimation NextTipCa;
    public BaseTeaching teaching;
    public UnityEngine.Events.UnityAction callback=null;
    public List<AudioSource> soundSources;

    bool isCan = false;
    private JsonData json;
    /// <summary>
    /// The setter always calls SetIsCan, so assigning true restarts the hint. Assigning false does
    /// not stop a hint that is already looping.
    /// </summary>
    public bool IsCan { get => isCan; set { isCan = value; SetIsCan(); } }

    public virtual void Init(bool _isCan = true, UnityAction _callback = null,bool _isNeed=true)
    {
        callback = _callback;
        IsCan = _isCan;
        if (trigger&& _isNeed)
        {
            UGUIEventListener.Get(trigger).onClick = OnClickEnd;
        }
        
    }
    private void OnClickEnd(GameObject go)
    {
        // IsCan is cleared before acting, so repeated clicks on the trigger fire only once until
        // the step is re-armed.
        if (!IsCan) return;
        IsCan = false;
        if (callback != null)
        {
            callback();
        }
        else
        {
            Next();
        }
    }

   public IEnumerator Delay(float time,UnityAction _callback)
    {
        yield return WaitForUtils.WaitForSecondsRealtime(time);
        if (_callback != null)
        {
            _callback();
        }
    }

    public void Next()
    {
        gameObject.SetActive(false);
        // Stops the delay started through teaching.Execute so that its callback cannot fire after
        // this step has moved on.
        if(teaching.coroutine!=null) teaching.StopCoroutine(teaching.coroutine);
        for (int i = 0; i < soundSources.Count; i++)
        {
            if (soundSources[i] != null) soundSources[i].Stop();
        }
        teaching.ShowNextStep(Index + 1);
    }

    void SetIsCan()
    {
        if (isCan && NextTipCa)
        {
            NextTipCa.gameObject.SetActive(true);
            // After each angle animation ends, it waits 3 real-time seconds and plays again, which
            // gives a repeating hint.
            NextTipCa.angleEndAction = () =>
            {
                StartCoroutine(Delay(3, () =>
                {
                    NextTipCa.Play();
                }));
            };
            NextTipCa.Play();
        }
    }

    protected Coroutine Execute(float delayTime, UnityAction onDelayEnd, bool realtime = false)=> teaching.Execute(delayTime, onDelayEnd, realtime);

    //发送游戏结束信息
    public  void GameSettleInfo()
    {
        teaching.Timer.PauseTime();
        json = new JsonData();
        json["gameId"] = SingleGameManager.Instance.gameId;
        json["gameLevel"] = 1;
        json["timer"] = teaching.Timer.currentTime;
        json["rightcount"] = 0;
        json["wrongcount"] = 0;
        json["maxLevel"] = int.MaxValue;
        json["starcount"] = 3;
        LorviVioManager.Instance.GameSettle(json.ToJson());
    }
}
