/*
 * Builds and animates the board for game 22. Start creates the layout source and the layout data.
 * RefreshMapData must then run before RoundStart, since it fills nowItems and the layout gmm that
 * RoundStart walks. A round reveals the bombs, waits the observe time, and turns the cells back.
 * It then turns the whole board a configured number of times before setting the page's isPlaying
 * flag, which all cell input checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using LorviVio;

public class Game22MapManager : MonoBehaviour
{
    public Game22Node page;
    GameMap gameMap;
    GameMapModel gmm;
    [HideInInspector]
    public Game22MapData mapData;
    private List<Game22Item> nowItems = new List<Game22Item>();
    private List<Game22Item> allItems = new List<Game22Item>();
    [HideInInspector]
    public List<Game22Item> currentBombItems = new List<Game22Item>();
    public Game22Item game7ItemPf;
    public GridLayoutGroup gridGroup;

    private CommonAnimation enterCa;
    private CommonAnimation exitCa;
    private CommonAnimation flipCa;
    public Coroutine coroutine;
    [HideInInspector]
    public Game22Item CurrEndItem;

    void Start()
    {        
        InitCA();
        gameMap = new GameMap(page.gameId);
        mapData = new Game22MapData();
    }
    #region UI效果
    /// <summary>
    /// Expects three CommonAnimation components in the order enter, exit, flip. When the root
    /// canvas matches height (value 1), the board is shrunk to 80%.
    /// </summary>
    private void InitCA()
    {
        var cas = GetComponents<CommonAnimation>();
        enterCa = cas[0];
        exitCa = cas[1];
        flipCa = cas[2];
        if (EternalGameObject.Instance.rootCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight == 1)
        {
            transform.localScale= Vector3.one * 0.8f;
        }
    }

    /// <summary>
    /// 进入动画
    /// </summary>
    public void PlayEnterAnimation(UnityAction callback)
    {
        AudioManager.Instance.PlayTempSound("GameEnterOrExit",null, false, 1f, 0f);
        enterCa.pointEndAction = callback;
        enterCa.Play();

    }

    /// <summary>
    /// 退出动画
    /// </summary>
    public void PlayExitAnimation(UnityAction callback)
    {
        // Input stops before the exit animation begins.
        page.isPlaying = false;
        AudioManager.Instance.PlayTempSound("GameEnterOrExit",null, false, 1f, 0f);
        exitCa.pointEndAction = callback;
        exitCa.Play();
    }
    #endregion

    public void RoundStart()
    {
        // Unity's overloaded check returns here when this component has been destroyed.
        if (!this) return;
        for (int i = 0; i < gmm.mapColumn * gmm.mapRow; i++)
        {
            if (nowItems[i].isBomb)
            {
                nowItems[i].Flip(true);
            }
        }
        // After observeTime the bombs are turned face down and the start and end markers are
        // revealed; the delay handle is kept in coroutine.
        coroutine=UIUtils.DelayExecuteAction(page.game22DataModel.currentConfig.observeTime, () => {
            for (int i = 0; i < gmm.mapColumn * gmm.mapRow; i++)
            {
                if (nowItems[i].isBomb || nowItems[i].isTarget || nowItems[i].isEnd)
                {
                    nowItems[i].Flip(false);
                }
            }
            // Page and gameObject are checked again because the board may be destroyed during the
            // wait. With no board flips, play is enabled by the cells' own Flip(false) instead.
            if (page) {
                Game22RoundConfig config = page.game22DataModel.currentConfig;
                if (gameObject && config != null && config.flipCount > 0)
                {
                    StartCoroutine(Flip(GetNextFlipMode(config.flipCount),config.flipCount));
                }
            }
		});
    }

    /// <summary>
    /// 刷新地图数据
    /// </summary>
    /// <returns></returns>
    public List<Game22Item> RefreshMapData()
    {
        gmm = gameMap.GetTargetMapData(page.game22DataModel.currentConfig.mapConfigId);
        transform.GetComponent<RectTransform>().sizeDelta = gmm.mapSize;
        gameMap.SetGridLayoutGroupData(gmm, gridGroup);

        // Cells are pooled: all are hidden, then reused by flat index and instantiated only when
        // the pool is short. Going from a 3x3 to a 4x4 map reuses 9 and creates 7, and Init
        // reactivates each one used.
        for (int i = 0; i < allItems.Count; i++)
            allItems[i].gameObject.SetActive(false);
        nowItems.Clear();
        for (int i = 0; i < gmm.mapRow; i++)
        {
            for (int j = 0; j < gmm.mapColumn; j++)
            {
                Game22Item item;
                int itemIndex = i * gmm.mapColumn + j;
                if (itemIndex >= allItems.Count)
                {
                    item = Instantiate(game7ItemPf, gridGroup.transform);
                    allItems.Add(item);
                }
                else
                {
                    item = allItems[itemIndex];
                }
                nowItems.Add(item);
                item.Init(i,j);
            }
        }

        // If no layout matches, an alert is shown and the cells come back without bombs, start or
        // end.
        Game22MapDataModel d = mapData.GetTargetMapData(page.game22DataModel.currentConfig.mapConfigId, page.game22DataModel.currentConfig.bombNum);
        if (d == null)
        {
            TipManagement.TipManager.Instance.OpenTip(TipType.AlertTip, "MapData Error!!", 0, () => { });
            return nowItems;
        }
        // Codes are 0 empty, 1 bomb (also listed in currentBombItems), 2 start and 3 end, which is
        // also remembered as CurrEndItem.
        for (int i = 0; i < gmm.mapRow * gmm.mapColumn; i++) {
                if (d.mapData[i] == 0) continue;
                else if (d.mapData[i] == 1) {
                    nowItems[i].SetBomb();
                    page.map.currentBombItems.Add(nowItems[i]);
				} else if (d.mapData[i] == 2) nowItems[i].SetStartImg();
                else if (d.mapData[i] == 3) { 
                    nowItems[i].SetEndImg();
                    CurrEndItem = nowItems[i];
                }
        }

        return nowItems;
    }
    #region 翻转
    IEnumerator Flip(Game7MapFlipType type,int flipCount)
    {
        // Each move waits one second first, then the flip animation runs from the current angles
        // to the target.
        yield return WaitForUtils.WaitForSecondsRealtime(1);
        flipCount--;
        flipCa.angleList.Clear();
        flipCa.angleList.Add(transform.localEulerAngles);

        // Horizontal and vertical flips turn 180 degrees about y and x. Clockwise turns -90 about
        // z (Vector3.back) and anticlockwise turns +90.
        switch (type)
        {
            case Game7MapFlipType.HorizontalFlip:
                flipCa.angleList.Add(transform.localEulerAngles + Vector3.up * 180f);
                break;
            case Game7MapFlipType.VerticalFlip:
                flipCa.angleList.Add(transform.localEulerAngles + Vector3.right * 180f);
                break;
            case Game7MapFlipType.ClockwiseRotate:
                flipCa.angleList.Add(transform.localEulerAngles + Vector3.back * 90f);
                break;
            case Game7MapFlipType.AnticlockwiseRotate:
                flipCa.angleList.Add(transform.localEulerAngles + Vector3.forward * 90f);
                break;
        }
        // Each move chains the next with the count already lowered. Starting at 2, the first move
        // leaves 1 and schedules another, and the second leaves 0 and sets isPlaying.
        if (flipCount == 0)
            flipCa.angleEndAction = () =>
            {
                page.isPlaying = true;
            };
        else
            flipCa.angleEndAction = () =>
            {
                StartCoroutine(Flip(GetNextFlipMode(flipCount), flipCount));
            };
        flipCa.Play();
    }
    private Game7MapFlipType GetNextFlipMode(int flipCount)
    {
        var round = page.game22DataModel.currentConfig;
        // With isRandom 1, any mode is drawn at each move, so the same one can repeat.
        if (round.isRandom == 1)
            return (Game7MapFlipType)round.flipMode[UnityEngine.Random.Range(0, round.flipMode.Count)];

        // Sequential modes start at index 0. With 3 flips and modes [A,B,C], the order is A, B, C.
        return (Game7MapFlipType)round.flipMode[(round.flipCount - flipCount) % round.flipMode.Count];
    }
    #endregion
}
