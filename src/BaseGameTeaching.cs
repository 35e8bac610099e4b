/*
 * Collects the step components under StepNode at Awake, gives each a back-reference to this
 * object, and shows a step by index on request. The skip button closes the tutorial through
 * GameTeachingNode's static close.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BaseGameTeaching : MonoBehaviour {
    public GameObject btn_Skip;
    public Text txt_Tittle;
    public GameObject StepNode;
    private GameTeachingNode teachingNode;
    private GameTeachStep[] steps = null;
    public virtual void Awake()
    {
        UGUIEventListener.Get(btn_Skip).onClick = OnClickSkip;
        teachingNode = TornefenNode.NodeManager.GetNode<GameTeachingNode>();
        GetSteps();
        SetTitle();
    }

    void GetSteps()
    {
        // The array length equals the child count, so step indexes follow sibling order. Main is
        // set on each child's GameTeachStep without a null check.
        steps = new GameTeachStep[StepNode.transform.childCount];
        for (int i = 0; i < StepNode.transform.childCount; i++)
        {
            steps[i] = StepNode.transform.GetChild(i).GetComponent<GameTeachStep>();
            steps[i].Main = this;
        }
    }

    void OnClickSkip(GameObject go)
    {
        GameTeachingNode.CloseGameTeaching();
    }

    void SetTitle()
    {
        if (txt_Tittle != null)
        {
        }
    }
    public void RepStep(int _step)
    {
        // Out-of-range indexes such as -1 or steps.Length are ignored. Earlier steps are not
        // hidden here.
        if(_step>=0&&_step<steps.Length)
        {
            steps[_step].gameObject.SetActive(true);
        }
    }
}
