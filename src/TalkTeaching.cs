using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Talk bubble. A click anywhere on the root hides it and runs the stored callback.
/// </summary>
public class TalkTeaching : MonoBehaviour
{
    /// <summary>
    /// 是否有遮罩
    /// </summary>
    public GameObject maskLayer;
    /// <summary>
    /// talkNode 对话框节点
    /// </summary>
    public GameObject talkNode;
    /// <summary>
    /// talkContent 对话内容.
    /// </summary>
    public Text talkContent;

    private UnityAction callBack = null;

    private void Awake()
    {
        UGUIEventListener.Get(gameObject).onClick = OnSkip;
    }

    public void IsShow(bool _res)
    {
        gameObject.SetActive(_res);
    }

    public void SetTalkPos(Vector3 _pos)
    {
        talkNode.transform.localPosition = _pos;
    }

    public void SetTalkSize(Vector2 _size)
    {
        talkNode.GetComponent<RectTransform>().sizeDelta = _size;
    }

    public void ShowTalk(string _id, bool _ismask = false,UnityAction _callback = null)
    {
        // A new callback replaces any pending one. The mask is shown only when _ismask is true.
        callBack = _callback;
        maskLayer.SetActive(_ismask);
        IsShow(true);
    }

    private void OnSkip(GameObject go)
    {
        IsShow(false);
        if (callBack != null)
        {
            UnityAction action = callBack;
            // Cleared before the call so that a second skip does not run the callback again, while a
            // callback it sets (the next talk's) stays.
            callBack = null;
            action();
        }
    }
}
