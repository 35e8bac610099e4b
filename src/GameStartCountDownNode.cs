/*
 * Shows a countdown before a game starts. Each time the timer animation ends, TimeAction lowers
 * the count and replays the animation with the new number, so the default of 3 shows 3, 2, 1. At
 * zero it plays the end animation, which closes the node and runs the caller's action.
 */
using UnityEngine;
using UnityEngine.UI;
using TornefenNode;

public class GameStartCountDownNode : Node
{
    public Text text;
    public GameObject content;

    public int countDownTime = 3;

    private CommonAnimation timerAnim;
    private CommonAnimation endAnim;

    public static void OpenCountDown(UnityEngine.Events.UnityAction endAction)
    {
        GameStartCountDownNode node = NodeManager.OpenFloatNode<GameStartCountDownNode>("UIResources/Node");
        if (node)
        {
            // Without true, only active children are found. The first is the per-number animation
            // and the second is the finish, so at least two are needed.
            CommonAnimation[] anims=node.content.GetComponentsInChildren<CommonAnimation>();
            node.timerAnim = anims[0];
            node.endAnim = anims[1];
            AudioManager.Instance.PlayTempSound("GameCountDown");
            node.timerAnim.scaleEndAction = node.TimeAction;
            node.endAnim.scaleEndAction = () => {
                node.Close();
                endAction?.Invoke();
            };
            node.StartCountDown();
        }
    }

    private void StartCountDown()
    {
        text.text = countDownTime.ToString();
        timerAnim.Play();
    }

    private void TimeAction()
    {
        countDownTime--;
        if (countDownTime > 0)
        {
            StartCountDown();
        }
        else
        {
            endAnim.Play();
        }
    }
}
