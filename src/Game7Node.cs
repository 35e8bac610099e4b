/*
 * Runs one round of the letter sudoku on top of SingleGameBase. LoadRoundScene builds the grid and
 * shows as many number buttons as the grid has columns, and the cells and buttons call back into
 * CheckClash and RefreshGameResult after each change. CurrentItem and LastItem hold the tap
 * selection shared with the cells and number buttons, while inputCount and RightCount are counters
 * that the cells maintain. RefreshGameResult checks the board only once every cell holds a value,
 * and a solved board ends play through RightAction.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LorviVio;

public class Game7Node : LorviVio.SingleGameBase
{
    //数独游戏控制模块
    public Game7Model game7DataModel;
    //游戏界面controller层
    public Game7GamePnl gamePnl;

    //数字选项的父节点
    public Transform numsTf;

    public Sprite CloseDeleteImg;
    public Sprite OpenDeleteImg;
    //当前页面正在控制的方格item
    [HideInInspector]
    public Game7Item CurrentItem;
   //最后一次点击的item
    [HideInInspector]
    public Game7Item LastItem;
    //当前数据正确次数
    [HideInInspector]
    public int RightCount;
    //  数据填充次数(数据填充书达到一定个数就判断是否结束)
    public int inputCount;
    /// <summary>
    /// Set to false here once the board is solved.
    /// </summary>
    public bool IsPlayGame;
    /// <summary>
    /// Holds the pending help-audio coroutine so that PlaySound can cancel it.
    /// </summary>
    private Coroutine currcoroutine;

    /// <summary>
    /// Markers are cleared on every cell first, so a marker only stays while its duplicate exists;
    /// regions, rows and columns are then each scanned.
    /// </summary>
    public void CheckClash()
    {
        //每添加一次先把当前所有结果清除
        for (int i = 0; i < gamePnl.items.Count; i++)
        {
            gamePnl.items[i].ChangeClashStatu(false);
        }
        //按照宫检查冲突情况
        CheckClash(gamePnl.groupItems);
        //按照行检查冲突情况
        CheckClash(gamePnl.rowItems);
        //按照列检查冲突情况
        CheckClash(gamePnl.columnItems);
    }

    //按照所有类型 找到冲突的item

    private void CheckClash(Dictionary<int,List<Game7Item>> itemlists)
    {
        // Each dictionary is keyed 0 to palaceNum - 1, holding one list per region, row or column.
        for (int i = 0; i < game7DataModel.currentConfig.palaceNum; i++)
        {
            var groupItems = itemlists[i];
            //检查是否有重复数据
            for (int j = 1; j <= groupItems.Count; j++)
            {
                //从集合中找重复的值
                var errorItems = groupItems.FindAll(item =>
                {
                    // Values run from 1 to the list size; empty cells hold 0 and never match.
                    // Example: a row holding 2, 0, 2, 3 finds two items for j = 2 and marks both.
                    return item.inputNum == j;
                });
                //防止 有些位置不填 找茬数量为0 或者是 找不到 了
                if (errorItems != null && errorItems.Count > 1)
                {
                    errorItems.ForEach((item) =>
                    {
                        item.ChangeClashStatu(true);
                    });
                }
            }

        }
    }

    public void RefreshGameResult()
    {
        // The check waits until inputCount equals palaceNum squared, for example 16 on a 4x4 grid,
        // which means every cell has a value.
        if (inputCount == game7DataModel.currentConfig.palaceNum * game7DataModel.currentConfig.palaceNum)
        {
            // Regions, rows and columns are tested in turn, and the later sets are skipped after
            // the first failure.
            isSolved = GetItemsResult(gamePnl.groupItems);
            if (isSolved)
                isSolved = GetItemsResult(gamePnl.rowItems);
            if (isSolved)
                isSolved = GetItemsResult(gamePnl.columnItems);
            if (isSolved)
            {
                IsPlayGame = false;
                RightAction(1, -1);
            }
        }
    }
    bool isSolved = true;
    /// <summary>
    /// Each list must contain every value from 1 to its length; with as many cells as values, each
    /// value then appears exactly once. Example: 1, 2, 3, 4 passes, while 1, 1, 3, 4 fails at j = 2
    /// and returns false at once.
    /// </summary>
    bool GetItemsResult(Dictionary<int,List<Game7Item>> itemLists)
    {
        var result = true;
        for (int i = 0; i < game7DataModel.currentConfig.palaceNum; i++)
        {
            var groupItems = itemLists[i];
            for (int j = 1; j <= groupItems.Count; j++)
            {
                result = groupItems.FindIndex(item => item.inputNum == j) >= 0;
                if (!result)
                {
                    return result;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 轮次开始初始化数据和UI
    /// </summary>
    public override void InitGameDataAndPnl()
    {
        // Clear also deactivates each pooled cell, leaving it ready for the next CreateGame.
        inputCount = 0;
        RightCount = 0;
        for (int k = 0; k < gamePnl.items.Count; k++)
        {
            gamePnl.items[k].Clear();
        }
    }

    //初始化Model并绑定到 gameModel属性
    public override void InitGameModel(int gameid, int level)
    {
        game7DataModel = new Game7Model(new Game7RoundConfig(), this);
        gameModel = game7DataModel;
    }

    //监听轮次结束条件
    public override bool IsRoundOver(bool isRoundSuccess)
    {
        Debug.Log(gameModel.curRoundRightCount + "   " + game7DataModel.currentConfig.curRoundTargetCount);
        if (gameModel.curRoundRightCount == game7DataModel.currentConfig.curRoundTargetCount)
        {
            return true;
        }
        //游戏未结束
        return false;
    }
    //如果没有通关加载下一轮
    public override void LoadRoundScene()
    {
        // Counters are zeroed before the grid is rebuilt, since each Game7Item.Init fill adds to
        // inputCount.
        inputCount = 0;
        RightCount = 0;
        gamePnl.CreateGame(game7DataModel.currentConfig.palaceNum, game7DataModel.currentConfig.knownCount);
        // All number buttons are hidden, then only the first palaceNum are shown; with palaceNum 6
        // that is children 0 to 5.
        UIUtils.SetAllChildrenActive(numsTf, false);
        for (int i = 0; i < game7DataModel.currentConfig.palaceNum; i++)
        {
            GameObject num=numsTf.GetChild(i).gameObject;
            num.SetActive(true);
        }
    }

    //轮次开始动画和UI显示结束后执行
    public override void RoundStart()
    {
        
    }

    //播放轮次结束的动画
    public override void PlaySceneAnimation(bool isEnter, bool isRoundSuccess, UnityAction callback = null)
    {
        if (isEnter)
        {
            AudioManager.Instance.PlayTempSound("GameEnter");
            // Entering slides the map in from (1800, 0) through (-150, 0) to the centre, and only
            // then sets IsPlay, which PlaySound checks.
            gamePnl.PlayMapCa(new Vector2(1800, 0), new Vector2(-150, 0), Vector3.zero, () =>
            {
                gamePnl.IsPlay = true;
            });
        }
        else
        {
            // Exiting clears IsPlay before the slide-out, so help audio cannot start during the
            // exit.
            gamePnl.IsPlay = false;
            AudioManager.Instance.PlayTempSound("GameEnter");
            gamePnl.PlayMapCa(Vector3.zero, new Vector2(150, 0), new Vector2(-1800, 0), () =>
            {
                gamePnl.EnterAnim.gameObject.SetActive(false);
            });
        }
        base.PlaySceneAnimation(isEnter, isRoundSuccess, callback);
    }
    //轮次正确结束时(通关)的收尾工作
    public override void RoundOver()
    {
    }

    public override void PlaySound(UnityAction callback = null)
    {
        // Stopping the previous coroutine leaves at most one pending callback; when IsPlay is
        // false nothing plays and the callback is not invoked.
        if (currcoroutine != null) StopCoroutine(currcoroutine);
        //游戏进行中播放帮助语音，播放结束后执行回调
        if (gamePnl.IsPlay)
        {
            var currAudio=AudioManager.Instance.PlayTempSound("Game7Help");
            // The callback fires once the clip's length in seconds has passed.
            currcoroutine=StartCoroutine(PlaySoundOrStop(currAudio.clip.length, callback));
        }
    }

    private IEnumerator PlaySoundOrStop(float time, UnityAction callBack)
    {
        yield return new WaitForSeconds(time);
        callBack?.Invoke();
    }

    public override int GetStarCount(float time, int rightCount = 0, int wrongCount = 0)
	{
		// Starts at one star and adds one for each time limit the play time is under, giving 1 to
		// 3; for example, time 40 with timeToStar1 60 and timeToStar2 30 gives 2.
		int num = 1;
		if (time < this.gameModel.gameConfig.gameDataToStarConfig.timeToStar1)
		{
			num++;
		}
		if (time < this.gameModel.gameConfig.gameDataToStarConfig.timeToStar2)
		{
			num++;
		}
		return num;
	}
}
