/*
 * Each instance is one numbered tile of the grid. A click compares the tile's number with the next
 * term the map manager expects. A match advances the map's progress and moves the single highlight
 * here; a miss marks the tile wrong for one second, breaks the combo and reports the error to the
 * node.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using LorviVio;

//1-36方块
public class Game11Item : MonoBehaviour
{
    public Text text;
    public Game11Node node;
    public Game11MapManager map;
    public GameObject wrong;
    public GameObject right;
    public int itemNum;

    void Start()
    {
        UGUIEventListener.Get(this.gameObject).onClick = (go) => { OnClick(); };
    }

    public void Init(int _num)
    {
        itemNum = _num;
        text.text = itemNum.ToString();
        wrong.SetActive(false);
        right.SetActive(false);
    }

    void OnClick()
    {
        Debug.LogWarning("iOS点击测试：" + name + "时间：" + DateTime.Now.Millisecond);
        if (!map.IsPlay || wrong.activeInHierarchy)
        {
            return;
        }
        // The expected number is the last correct one plus the common difference. Before any
        // correct click NowNum returns the start minus the difference, so this first yields the
        // starting number.
        int num = map.NowNum + node.game11DataModel.currentConfig.commonDifference;
        if (itemNum == num)
        {
            node.RefreshRightItem(this);
            map.NowNum = num;
        }
        else
        {
            AudioManager.Instance.PlayTempSound("Game3Wrong");
            map.IsCombo = false;
            wrong.SetActive(true);
            StartCoroutine(Delay());
            map.page.WrongAction(1, -1);
        }
    }

    public void SetRightEffect(bool isShow)
    {
        if (isShow)
        {
            AudioManager.Instance.PlayTempSound("GameRight");
            right.SetActive(true);
        }
        else
        {
            right.SetActive(false);
        }
    }


    IEnumerator Delay()
    {
        yield return WaitForUtils.WaitForSecondsRealtime(1f);
        wrong.SetActive(false);
    }
}
