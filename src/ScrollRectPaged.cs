/*
 * Extends ScrollRect to request another page when the user drags the content past a threshold.
 * During a drag, while no load is pending, each scroll change reports through the drag callback
 * whether the pull is past refreshThreshold. When the drag ends, that callback gets false, and if
 * the last report was true the page callback runs. Further requests are then blocked until
 * PageLoadComplete is called. Callbacks come from SetActions and are dropped in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectPaged : ScrollRect
{
    /// <summary>
    /// The sign selects the edge: a negative value tests overscroll past the bottom and a positive
    /// one past the top, measured in content-height units.
    /// </summary>
    [SerializeField]
    private float refreshThreshold = -100; // 触发阈值  默认为-100
    private bool isRef = false;
    private bool isDrag = false;
    private bool isInRefreshing = false; // 刷新中

    private Action SendMessageGetList;
    private Action<bool> ScrollOnDragAction;

    protected override void Awake()
    {
        base.Awake();
        onValueChanged.AddListener(ScrollValueChanged);
    }

    protected override void Start()
    {
        base.Start();
    }

    public void SetActions(Action nextPageAction, Action<bool> onDragAction)
    {
        SendMessageGetList = nextPageAction;
        ScrollOnDragAction = onDragAction;
    }

    private void ScrollValueChanged(Vector2 vector)
    {
        // Needs a ContentSizeFitter among the children; its rect height turns the normalized
        // scroll position into a distance.
        RectTransform mRectTransform = GetComponentInChildren<ContentSizeFitter>().GetComponent<RectTransform>();

        if (!isDrag) return; // 如果没有拉动列表直接返回

        if (isInRefreshing) return; // 如果正在刷新

        // 向下拖动 执行刷新 
        if (refreshThreshold > 0)
        {
            // Pull past the top: a height of 2000 and y of 1.06 give 120, which is above a
            // threshold of 100.
            if (mRectTransform.rect.height * (vector.y - 1) > refreshThreshold)
            {
                isRef = true;
                SetState(isRef);
            }
            else
            {
                isRef = false;
                SetState(isRef);
            }
        }
        else if (mRectTransform.rect.height * vector.y < refreshThreshold)
        {
            // Overscroll past the bottom makes y negative: a height of 2000 and y of -0.06 give
            // -120, which is below the default of -100.
            isRef = true;
            SetState(isRef);
        }
        else
        {
            isRef = false;
            SetState(isRef);
        }



    }

    // 拖动一开始调用
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        isDrag = true;
    }

    // 拖动结束调用
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Hides the indicator first. isRef still holds the last value computed during the drag,
        // and that value decides whether a request is sent.
        SetState(false);

        if (isRef && !isInRefreshing)
        {
            SendMessageGetNextPage();
        }
        isDrag = false;

    }

    // 发送请求 
    private void SendMessageGetNextPage()
    {
        // Set before invoking, so a pull during the load neither reports state nor requests again.
        isInRefreshing = true;
        SendMessageGetList?.Invoke();
    }

    // 设置状态
    private void SetState(bool isShow)
    {
        ScrollOnDragAction?.Invoke(isShow);
    }

    // 刷新结束
    public void PageLoadComplete()
    {
        // The page consumer must call this after each load, or no later page is requested.
        isInRefreshing = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        SendMessageGetList = null;
        ScrollOnDragAction = null;
    }
}
