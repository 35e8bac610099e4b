/*
 * Drives one tile of a matching game. Init fills it from a texture-and-color model and styles it
 * as a center or target element; Right flies a center tile onto a target, scores it and parks it
 * in the page's pool; Wrong plays one error animation at a time; ExchangeTo moves a target tile to
 * a new grid parent with an animation. The page flags wrongStatu, exchangeStatu and isAnswer are
 * cleared by animation end handlers wired in Start.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Game2Item : MonoBehaviour
{
    public Game2Node page;
    public Game2ItemType itemType;
    public RawImage icon;
    public GameObject normalBg;
    public GameObject targetBg;
    public GameObject mask;
    public GameObject wrongBg;
    public ParticleSystem effect;

    [HideInInspector]
    public Game2ItemModel model;

    public CommonAnimation rightCA;
    public CommonAnimation rightScaleCA;
    public CommonAnimation wrongCA;
    public CommonAnimation exchangeCA;
    public CommonAnimation moveCA;

    public Sprite Bg;
    public Image Normal;

    private void Start()
    {
        // Animations are picked by component order on the GameObject (0 right, 1 wrong, 2 right
        // scale, 3 move), so reordering those components swaps their roles; exchangeCA keeps
        // whatever reference it was given.
        rightCA = GetComponents<CommonAnimation>()[0];
        rightScaleCA = GetComponents<CommonAnimation>()[2];
        wrongCA = GetComponents<CommonAnimation>()[1];
        moveCA = GetComponents<CommonAnimation>()[3];
        // Clearing wrongStatu here lets the next Wrong call play again and reopens answering.
        wrongCA.angleEndAction = () =>
        {
            page.wrongStatu = false;
            page.wrongIcon.SetActive(false);
            wrongBg.SetActive(false);
            page.isAnswer = false;
        };
        exchangeCA.pointEndAction = () =>
        {
            page.exchangeStatu = false;
        };
    }

    public void Init(Game2ItemModel gim, Game2ItemType type)
    {
        if (gim != null)
            Debug.Log("新的日志：  类：Game2Item  方法：Init   参数：gim=" + gim + " type=" + type);
        else
            Debug.Log("新的日志：  类：Game2Item  方法：Init   参数：（防止为空的打印）");

        model = gim;

        //根据传入数据初始化图片
        icon.texture = gim.texture;
        icon.color = gim.color;
        //获取类型
        this.itemType = type;

        switch (itemType)
        {
            //根据类型选择背景显示
            case Game2ItemType.CenterElement:
                normalBg.SetActive(true);
                targetBg.SetActive(false);
                wrongBg.SetActive(false);
                // Center icons are drawn at twice the size.
                icon.transform.localScale = Vector3.one * 2;
                Normal.sprite = Bg;
                break;
            case Game2ItemType.TargetElement:
                normalBg.SetActive(false);
                targetBg.SetActive(true);
                wrongBg.SetActive(false);
                icon.transform.localScale = Vector3.one;
                break;
        }

        //把组件恢复原来比例
        this.transform.localScale = Vector3.one;

        this.transform.localPosition = Vector3.zero;
        this.transform.GetChild(0).localPosition = Vector3.zero;
        this.gameObject.SetActive(true);
        Debug.Log("新的日志：  类：Game2Item  方法：Init   行为：设置为显示");
    }

    public void Right(Game2Item target, System.Action action)
    {
        //如果是目标元素的话
        if (itemType == Game2ItemType.TargetElement)
            return;
        //添加当前与target之间的动画
        rightCA.pointList.Clear();
        // World positions are used, so the flight works even though the two tiles have different
        // parents.
        rightCA.pointList.Add(transform.position);
        rightCA.pointList.Add(target.transform.position);
        rightCA.pointEndAction = () =>
        {
            AudioManager.Instance.PlayTempSound("GameRight");
            if (target)
            {
                target.rightScaleCA.Play();
                target.effect.Play();
            }
            // Reparenting under the timer object and adding to itemPool keeps the tile for reuse
            // instead of destroying it.
            this.transform.SetParent(page.game2Timer.transform);//进入回收池
            page.itemPool.Add(this);
            page.RightAction(1);
            action?.Invoke();
            page.isAnswer = false;
        };
        rightCA.Play();
    }

    public void Wrong()
    {
        //如果是目标元素的话
        if (itemType == Game2ItemType.TargetElement)
            return;

        // While an error animation runs, further wrong answers are ignored until wrongCA's end
        // handler clears the flag.
        if (!page.wrongStatu)
        {
            AudioManager.Instance.PlayTempSound("GameWrong");
            page.wrongStatu = true;
            wrongBg.SetActive(true);
            wrongCA.Play();
        }
    }

    public void ExchangeTo(Transform parent)
    {
        if (itemType == Game2ItemType.CenterElement)
            return;
        var startPosition = transform.position;
        this.transform.SetParent(parent);
        StartCoroutine(PlayExchangeAnimation(startPosition));
    }

    IEnumerator PlayExchangeAnimation(Vector3 startPosition)
    {
        // Forcing the grid layout gives the tile its new position at once; the animated child is
        // put back at the old spot and, after one frame, flies from there to the new position.
        transform.parent.GetComponent<GridLayoutGroup>().SetLayoutHorizontal();
        transform.parent.GetComponent<GridLayoutGroup>().SetLayoutVertical();
        exchangeCA.transform.position = startPosition;
        yield return WaitForUtils.WaitFrame;
        exchangeCA.pointList.Clear();
        exchangeCA.pointList.Add(startPosition);
        exchangeCA.pointList.Add(transform.position);
        exchangeCA.Play();
    }

    public override int GetHashCode()
    {
        // Equality and hashing follow the model, so two tiles with the same texture and color
        // count as equal in lists and hash sets.
        return model.GetHashCode();
    }

    public override bool Equals(object other)
    {
        return model.Equals(((Game2Item)other).model);
    }

    public void SetMask(bool masked)
    {
        // Masking hides the whole tile.
        gameObject.SetActive(!masked);
    }
}
