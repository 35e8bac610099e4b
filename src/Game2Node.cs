/*
 * Runs a shape-matching game in which a queue of center shapes sits between a left and a right
 * group of target tiles, with one button per side. A press checks whether the visible center shape
 * matches a tile in that side's group: a match moves the shape onto the tile, pools it and adds a
 * new center shape, while a miss plays the wrong animation and counts a wrong. Game2Timer calls
 * ExchangeElement on each expiry to swap tiles between the sides. Input is gated by isPlaying,
 * wrongStatu, exchangeStatu and isAnswer, which Game2Item and Game2Timer also read or clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using LorviVio;
using TornefenTimer;


//逻辑处理中心
public class Game2Node : SingleGameBase
{

    [HideInInspector]
    public Game2Model game2DataModel;


    public List<Color> colors;
    public List<Texture> sprites;
    public Game2Timer game2Timer;
    /// <summary>
    /// Prefab instantiated for every side tile and every center shape.
    /// </summary>
    public Game2Item game3ItemPf;

    public GameObject btnLeft;
    public GameObject btnRight;

    public GameObject wrongIcon;
    /// <summary>
    /// Parent for a center shape while it moves to its matched tile, so it no longer counts as the
    /// queue's last child.
    /// </summary>
    public GameObject actorPool;


    public Transform centerGroup;
    public Transform centerItemGroup;
    public Transform leftGroup;
    public Transform rightGroup;

    [HideInInspector]
    public List<Game2ItemModel> items;
    [HideInInspector]
    public bool isPlaying = false;
    [HideInInspector]
    public bool wrongStatu = false;
    [HideInInspector]
    public bool exchangeStatu = false;
    /// <summary>
    /// Center shapes that finished their right animation; Game2Item.Right adds them and
    /// CreateNewItem takes from index 0.
    /// </summary>
    [HideInInspector]
    public List<Game2Item> itemPool = new List<Game2Item>();

    //游戏是否移动及答题时少许延时
    public bool isAnswer = false;

    Coroutine coroutine;

    private void Start()
    {
        // A press is ignored while isAnswer is set, that is from an accepted press until Game2Item
        // clears it after the right move or the wrong animation.
        UGUIEventListener.Get(btnLeft).onClick = (a) =>
          {
              if (!isAnswer)
                  Operation(true);
          };
        UGUIEventListener.Get(btnRight).onClick = (a) =>
        {
            if (!isAnswer)
                Operation(false);
        };
    }

    //左右按钮的操作
    private void Operation(bool isLeftGroup)
    {
        Debug.Log("新的日志：  类：Game2Node   方法：Operation   参数：isLeftGroup:" + isLeftGroup + "isPlaying:" + isPlaying + " wrongStatu: " + wrongStatu + " exchangeStatu: " + exchangeStatu);

        // isAnswer is set only when the press is accepted, so presses during a shuffle or wrong
        // animation do not lock the buttons.
        if (isPlaying && !wrongStatu && !exchangeStatu)
        {
            isAnswer = true;
            if (!Check(isLeftGroup))
            {
                Debug.Log("新的日志：  类：Game2Node   方法： if (!Check(isLeftGroup))   参数：isLeftGroup:" + isLeftGroup);
                // Only wrongs are reported here; the right count is reported by Game2Item.Right
                // once its move animation ends.
                WrongAction(1);
            }
        }
    }

    //替换左右子项的元素
    public void ExchangeElement()
    {
        // Cleared by the exchange animation's end action in Game2Item, which blocks presses while
        // tiles are flying.
        exchangeStatu = true;
        //获取左侧与右侧的group需要移动的的数量
        int numLeft = Random.Range(1, leftGroup.childCount + 1);
        // The right side sends back enough to restore a left half of Count / 2: left 3, right 3,
        // Count 6, numLeft 2 gives numRight 2.
        int numRight = rightGroup.childCount + numLeft - items.Count / 2;

        // randomNumRight is numRight - 1 or numRight, capped at the right group's size: numRight 2
        // with 3 right tiles gives 1 or 2, since the int Random.Range excludes its upper bound.
        int maxNumRight = numRight - 1;
        //不可以小于0 并且最大最小都有范围
        int randomNumRight = Mathf.Min(rightGroup.childCount, Random.Range(maxNumRight, numRight + 1));
        //获取List
        List<Game2Item> itemsLeft = new List<Game2Item>(leftGroup.GetComponentsInChildren<Game2Item>());
        // Both lists are taken before any tile moves, so a tile sent across is not picked again in
        // the same shuffle.
        List<Game2Item> itemsRight = new List<Game2Item>(rightGroup.GetComponentsInChildren<Game2Item>());
        //随机剔除List对象
        while (itemsLeft.Count > numLeft)
        {
            itemsLeft.RemoveAt(Random.Range(0, itemsLeft.Count));
        }

        // Max(0, ...) keeps a negative pick from leaving the loop waiting for a negative count.
        while (itemsRight.Count > Mathf.Max(0, randomNumRight))
        {
            itemsRight.RemoveAt(Random.Range(0, itemsRight.Count));
        }

        //互相移动 标记动画
        for (int i = 0; i < itemsLeft.Count; i++)
        {
            // ExchangeTo reparents at once and animates from the old world position.
            itemsLeft[i].ExchangeTo(rightGroup);
        }

        for (int i = 0; i < itemsRight.Count; i++)
        {
            itemsRight[i].ExchangeTo(leftGroup);
        }
    }

    //校验
    private bool Check(bool isLeftGroup)
    {
        Debug.Log("新的日志：  类：Game2Node   方法：Check   参数：isLeftGroup:" + isLeftGroup);
        // Null means no tile on the chosen side matches; RightOrWrongAction handles both cases.
        Game2Item matchedItem = null;
        if (isLeftGroup)
        {
            matchedItem = CheckIsInTargetGroupItems(leftGroup.GetComponentsInChildren<Game2Item>());
        }
        else
        {
            matchedItem = CheckIsInTargetGroupItems(rightGroup.GetComponentsInChildren<Game2Item>());
        }
        RightOrWrongAction(matchedItem);

        // Implicit Unity bool conversion: true when a matching tile was found.
        return matchedItem;
    }

    //答案检测
    private Game2Item CheckIsInTargetGroupItems(Game2Item[] targetGroupItems)
    {
        // The last child of the center group is the visible shape; the others are masked.
        Game2Item centerItem = centerItemGroup.GetChild(centerItemGroup.childCount - 1).GetComponent<Game2Item>();
        // Match is by Game2ItemModel.Equals, same color and texture; the first match in child
        // order is returned.
        for (int i = 0; i < targetGroupItems.Length; i++)
            if (targetGroupItems[i].model.Equals(centerItem.model))
                return targetGroupItems[i];

        return null;
    }

    //正确错误的回调
    private void RightOrWrongAction(Game2Item targetTf)
    {
        if (targetTf)
            Debug.Log("新的日志：  类：Game2Node   方法：RightOrWrongAction   参数：targetTf:" + targetTf.name);
        else
            Debug.Log("新的日志：  类：Game2Node   方法：RightOrWrongAction   参数：targetTf为空时的打印");
        // Same last child that CheckIsInTargetGroupItems compared against.
        Game2Item centerItem = centerItemGroup.GetChild(centerItemGroup.childCount - 1).GetComponent<Game2Item>();
        Debug.Log("新新的日志： 进入答案校验");
        if (targetTf)
        {
            // Moved out of the center group first so CreateNewItem's mask pass treats the next
            // item as the last one.
            centerItem.transform.SetParent(actorPool.transform);
            // The callback runs after the move animation, so the next shape appears only once this
            // one has landed.
            centerItem.Right(targetTf, () =>
           {
               CreateNewItem();
           });
        }
        else
        {
            // The center shape is a CenterElement, so Wrong does not return early; it still does
            // nothing while an earlier wrong animation runs.
            centerItem.Wrong();
        }
    }


    //创建游戏内需要用到的元素
    private void CreateGame()
    {
        ClearActor();
        // The same list is kept for CreateNewItem's random picks later in the round.
        items = game2DataModel.GetCurrentRoundAllItem();
        // The left side gets Count / 2 shapes and the right the rest: 7 shapes give 3 left, 4
        // right.
        int countLeft = items.Count / 2;
        for (int i = 0; i < countLeft; i++)
        {
            // items[0..countLeft) go left and the rest go right, so each item appears on one side
            // only; shuffles move tiles without removing any.
            Game2Item itemLeft = Instantiate(game3ItemPf, leftGroup);
            itemLeft.Init(items[i], Game2ItemType.TargetElement);
        }
        int countRight = items.Count - items.Count / 2;
        for (int i = 0; i < countRight; i++)
        {
            Game2Item itemRight = Instantiate(game3ItemPf, rightGroup);
            itemRight.Init(items[i + countLeft], Game2ItemType.TargetElement);
        }

        // Eight center shapes are queued from random items; only the last, i == 7, stays visible.
        for (int i = 0; i < 8; i++)
        {
            Game2Item item = Instantiate(game3ItemPf, centerItemGroup, false);
            item.Init(items[Random.Range(0, items.Count)], Game2ItemType.CenterElement);
            item.SetMask(i < 7);
        }
    }

    //清除左右及中间的元素
    private void ClearActor()
    {
        // Runs only from CreateGame, before new tiles are built.
        for (int i = 0; i < itemPool.Count; i++)
        {
            // Pooled items are hidden by zero scale instead of being destroyed, so they stay
            // reusable; Init restores scale.
            itemPool[i].transform.localScale = Vector3.zero;
        }

        // Pooled items sit under game2Timer, not these groups, so DestroyChildren leaves them
        // alive.
        UIUtils.DestroyChildren(leftGroup);
        UIUtils.DestroyChildren(rightGroup);
        UIUtils.DestroyChildren(centerItemGroup);
    }

    //创建新的中心元素
    public void CreateNewItem(Game2Item currentOne = null)
    {
        if (currentOne)
            Debug.Log("新的日志：  类：Game2Node   方法：CreateNewItem   参数：targetTf:" + currentOne);
        else
            Debug.Log("新的日志：  类：Game2Node   方法：CreateNewItem   参数：targetTf（防止为空的打印）");

        Game2Item newItem;
        if (itemPool.Count > 0)
        {

            // Pool items are reused first to avoid instantiating a new one per answer.
            newItem = itemPool[0];
            // Reparented before Init, which then resets local position to zero and scale to one
            // inside the center group.
            newItem.transform.SetParent(centerItemGroup);
            newItem.Init(items[Random.Range(0, items.Count)], Game2ItemType.CenterElement);
            itemPool.RemoveAt(0);
        }
        else
        {
            newItem = Instantiate(game3ItemPf, centerItemGroup);
            newItem.Init(items[Random.Range(0, items.Count)], Game2ItemType.CenterElement);
        }
        // New shapes enter at the front of the queue; the loop then shows only the last child.
        newItem.transform.SetAsFirstSibling();
        // Example: with 8 children after the insert, indexes 0 to 6 are masked and index 7 shows.
        for (int i = 0; i < centerItemGroup.childCount; i++)
        {
            Game2Item itemGm = centerItemGroup.GetChild(i).GetComponent<Game2Item>();
            itemGm.SetMask(i < centerItemGroup.childCount - 1);
        }
    }
    #region framework interface

    /// <summary>
    /// Hides every play panel and clears all input flags, so no press is accepted until RoundStart.
    /// </summary>
    public override void InitGameDataAndPnl()
    {
        leftGroup.gameObject.SetActive(false);
        rightGroup.gameObject.SetActive(false);
        btnLeft.gameObject.SetActive(false);
        btnRight.gameObject.SetActive(false);

        centerGroup.gameObject.SetActive(false);
        game2Timer.gameObject.SetActive(false);

        UIUtils.DestroyChildren(leftGroup);
        UIUtils.DestroyChildren(rightGroup);
        for (int i = 0; i < centerItemGroup.childCount; i++)
            UIUtils.DestroyChildren(centerItemGroup.GetChild(i));
        isPlaying = false;
        wrongStatu = false;
        exchangeStatu = false;
        isAnswer = false;
    }

    public override void InitGameModel(int gameid, int level)
    {
        game2DataModel = new Game2Model(new Game2RoundConfig(), this);
        gameModel = game2DataModel;
    }

    public override void LoadRoundScene()
    {
        CreateGame();
    }

    /// <summary>
    /// Shows the groups and buttons and plays their forward animations before input is opened.
    /// </summary>
    public override void RoundStart()
    {
        centerGroup.gameObject.SetActive(true);
        AudioManager.Instance.PlayTempSound("GameEnter");
        leftGroup.gameObject.SetActive(true);
        rightGroup.gameObject.SetActive(true);
        btnLeft.gameObject.SetActive(true);
        btnRight.gameObject.SetActive(true);

        leftGroup.GetComponent<CommonAnimation>().isFoward = true;
        rightGroup.GetComponent<CommonAnimation>().isFoward = true;
        btnLeft.GetComponent<CommonAnimation>().isFoward = true;
        btnRight.GetComponent<CommonAnimation>().isFoward = true;

        leftGroup.GetComponent<CommonAnimation>().Play();
        rightGroup.GetComponent<CommonAnimation>().Play();
        btnLeft.GetComponent<CommonAnimation>().Play();
        btnRight.GetComponent<CommonAnimation>().Play();


        // All flags are reset so a round started after a wrong or a shuffle accepts input.
        isPlaying = true;
        wrongStatu = false;
        exchangeStatu = false;
        isAnswer = false;
        // The first interval is the first value of ExchangeTimeRange.
        game2Timer.StartTimer(game2DataModel.currentConfig.exchangeTimeRange[0], game2DataModel.currentConfig.exchangeReductionTime);
    }

    public override void RoundOver()
    {
        game2Timer.gameObject.SetActive(false);
        centerGroup.gameObject.SetActive(false);
        wrongIcon.SetActive(false);
        // With isPlaying false the buttons do nothing and the timer's end action skips shuffling
        // and restarting.
        isPlaying = false;
    }

    /// <summary>
    /// isRoundSuccess is not read here.
    /// </summary>
    public override bool IsRoundOver(bool isRoundSuccess)
    {
        // Only the target count ends this game; wrong answers never end the round.
        if (gameModel.curRoundRightCount == game2DataModel.currentConfig.curRoundTargetCount)
        {
            // Cleared as soon as the target is reached so no further press or shuffle runs before
            // RoundOver.
            isPlaying = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The help prompt plays only while isPlaying is set; any earlier pending callback is stopped
    /// first.
    /// </summary>
    public override void PlaySound(UnityEngine.Events.UnityAction callBack = null)
    {
        if (coroutine != null)
            StopCoroutine(coroutine);
        if (isPlaying)
        {
            var aso = AudioManager.Instance.PlayTempSound("Game3Help");
            coroutine = StartCoroutine(PlaySoundOrStop(aso.clip.length, callBack));
        }
    }

    /// <summary>
    /// Waits the clip's length before invoking the callback, which may be null.
    /// </summary>
    IEnumerator PlaySoundOrStop(float time, UnityEngine.Events.UnityAction callBack)
    {
        yield return new WaitForSeconds(time);
        callBack?.Invoke();
    }

    /// <summary>
    /// isFoward picks the direction for all four animations: forward on enter, reverse on exit; the
    /// base call then handles the callback.
    /// </summary>
    public override void PlaySceneAnimation(bool isEnter, bool isRoundSuccess, UnityEngine.Events.UnityAction callback = null)
    {
        if (isEnter)
        {
            leftGroup.GetComponent<CommonAnimation>().isFoward = true;
            rightGroup.GetComponent<CommonAnimation>().isFoward = true;
            btnLeft.GetComponent<CommonAnimation>().isFoward = true;
            btnRight.GetComponent<CommonAnimation>().isFoward = true;
        }
        else
        {
            leftGroup.GetComponent<CommonAnimation>().isFoward = false;
            rightGroup.GetComponent<CommonAnimation>().isFoward = false;
            btnLeft.GetComponent<CommonAnimation>().isFoward = false;
            btnRight.GetComponent<CommonAnimation>().isFoward = false;
        }
        leftGroup.GetComponent<CommonAnimation>().Play();
        rightGroup.GetComponent<CommonAnimation>().Play();
        btnLeft.GetComponent<CommonAnimation>().Play();
        btnRight.GetComponent<CommonAnimation>().Play();

        // Runs right after the four animations start; it does not wait for them to finish.
        base.PlaySceneAnimation(isEnter, isRoundSuccess, callback);
    }
    #endregion
}
