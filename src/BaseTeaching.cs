/*
 * Hosts a step-by-step tutorial screen whose steps are the GameObjects in gameSteps, each revealed
 * by index through ShowNextStep. Start wires the skip, replay, finish and back buttons and starts
 * the shared Timer, which a step later pauses to read the elapsed time. Execute runs a callback
 * after a delay and keeps its coroutine handle in the public coroutine field, so a step can stop
 * that delay when it advances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;
using TornefenTimer;

public class BaseTeaching : MonoBehaviour
{
    public List<GameObject> gameSteps;
    public Text text_Content;
    public Text txt_Tittle;
    public GameObject AgainBtn;
    public GameObject EndBtn;
    public GameObject btn_Skip;
    private GameTeachingNode teachingNode;
    public GameObject BtnMenu;

    public Timer Timer;
    [HideInInspector]
    public UnityEngine.Coroutine coroutine = null;
    void Start()
    {
        Timer.StartTime(-1);
        UGUIEventListener.Get(BtnMenu).onClick = BackPress;
        teachingNode = TornefenNode.NodeManager.GetNode<GameTeachingNode>();
        // Each optional button is tested before wiring, so a prefab without it still starts.
        if (btn_Skip)
        {
            UGUIEventListener.Get(btn_Skip).onClick = (a) =>
            {
                GameTeachingNode.CloseGameTeaching();
            };
        }
        if (AgainBtn)
        {
            UGUIEventListener.Get(AgainBtn).onClick = (a) =>
            {
                // The instance is destroyed before the reload, and the reload passes IsAgain, so
                // the new copy is not blocked by the name lookup. A tutorial level (no node) is loaded again.
                if (!teachingNode) { SingleGameManager.Instance.GameReset(); return; }
                Destroy(gameObject);
                teachingNode.LoadGameTeaching(teachingNode.gameId.ToString(), true);
            };
        }
        if (EndBtn)
        {
            UGUIEventListener.Get(EndBtn).onClick = (a) =>
            {
                GameTeachingNode.CloseGameTeaching();
            };
        }
        SetTitle();
    }
    void BackPress(GameObject go)
    {
        LorviVioManager.Instance.GameBackPress();
    }

    void SetTitle()
    {
        if (txt_Tittle != null)
        {
        }
    }
    public void ShowNextStep(int num)
    {
        // An index at or past the end, such as the last step's Index + 1, does nothing, so the
        // final step only hides itself.
        if (num < gameSteps.Count)
        {
            gameSteps[num].SetActive(true);
        }
    }

    public Coroutine Execute(float delayTime, UnityAction onDelayEnd, bool realtime = false)
    {
        // Only the latest handle is kept. A second call overwrites it, so stopping through the
        // field stops only the newest delay.
        coroutine = StartCoroutine(ExecuteEnumerator(delayTime, onDelayEnd, realtime));
        return coroutine;
    }

    private IEnumerator ExecuteEnumerator(float delayTime, UnityAction onDelayEnd, bool realtime)
    {
        // A delay of zero or less yields WaitFrame instead of a timed wait, so the callback always
        // runs after a yield and never inside Execute itself.
        if (delayTime <= 0)
            yield return WaitForUtils.WaitFrame;
        else
        {
            if (!realtime)
                yield return WaitForUtils.WaitForSecond(delayTime);
            else
                yield return WaitForUtils.WaitForSecondsRealtime(delayTime);
        }
        onDelayEnd?.Invoke();
    }
}
