/*
 * Shows a tip popup whose frame grows from zero with ScaleAnim, then closes it on a tap and runs
 * the caller's callback. Show sets the text and frame size. ShowEnd then enables taps and rearms
 * ScaleAnim with isFoward false and an end action that hides everything. Hide just plays it again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameTeachWrongTips : MonoBehaviour
{
    public string _contrntID = "";
    /// <summary>
    /// 缩放动画
    /// </summary>
    public CommonAnimation ScaleAnim;
    /// <summary>
    /// 边框
    /// </summary>
    public GameObject farme;

    public Text txt_content;

    /// <summary>
    /// 设置是否可以触发关闭
    /// </summary>
    private bool isInput = false;

    private void Awake()
    {
        if (!string.IsNullOrEmpty(_contrntID))
        {
            SetContentID(_contrntID);
        }
        UGUIEventListener.Get(gameObject).onClick = OnClick;
    }
    private void OnClick(GameObject go)
    {
        // Taps only count between the end of the show and the next hide; clearing the flag stops a
        // second tap from replaying the animation.
        if (!isInput) return;
        isInput = false;
        Hide();
    }
    /// <summary>
    /// 设置提示信息
    /// </summary>
    /// <param name="_id"></param>
    public void SetContentID(string _id)
    {
        // The id is not used here; only the frame size is refreshed for the current text.
        RefreshRectSize();
    }
    public void RefreshRectSize()
    {
        float _preferredWidth = txt_content.preferredWidth;
        float _preferredHeight = txt_content.preferredHeight;
        // The frame is at most 17 times fontSize wide, and longer text wraps. Example: fontSize 20
        // and a preferred width of 500 give width 340, 2 rows, and height 40 plus the font's line
        // height. Shorter text keeps one line at its own width.
        float _frameWidth = txt_content.fontSize * 17;
        float _frameHeight = txt_content.fontSize;
        if (_preferredWidth >= _frameWidth)
        {
            int _rows = Mathf.CeilToInt(_preferredWidth / _frameWidth);
            _frameHeight = _frameHeight * _rows + txt_content.font.lineHeight;
        }
        else
        {
            _frameWidth = _preferredWidth;
        }
        farme.GetComponent<RectTransform>().sizeDelta = new Vector2(_frameWidth, _frameHeight);
    }

    /// <summary>
    /// 动画缩放节点
    /// </summary>
    public void Show(string _id, UnityAction _callBack = null)
    {
        _contrntID = _id;
        Show(_callBack, null);
    }

    public void Show(UnityAction _callBack = null, string _text = null)
    {
        if (!string.IsNullOrEmpty(_contrntID))
        {
            SetContentID(_contrntID);
        }
        if (_text != null)
        {
            txt_content.text = _text;
            RefreshRectSize();
        }
        farme.transform.localScale = Vector3.zero;
        ScaleAnim.scaleEndAction = delegate {
            ShowEnd(_callBack);
        };
        ScaleAnim.isFoward = true;
        gameObject.SetActive(true);
        farme.SetActive(true);
        ScaleAnim.Play();
    }

    private void ShowEnd(UnityAction _callBack = null)
    {
        isInput = true;
        ScaleAnim.isFoward = false;
        ScaleAnim.scaleEndAction = delegate
        {
            farme.SetActive(false);
            this.gameObject.SetActive(false);
            isInput = false;
            if (_callBack != null)
            {
                _callBack();
            }
        };
    }

    public void Hide()
    {
        ScaleAnim.Play();
    }

}
