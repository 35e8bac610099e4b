/*
 * Runs one level of a single game. LoadGame tears down any teaching step and previous game,
 * records the id and name on SingleGameManager, and calls CreateGame, which either shows a
 * teaching prefab or loads the game prefab and starts it shortly after. Each round moves through a
 * cycle: entry animation, GamePlaying, player actions through RightAction and WrongAction until
 * the game reports the round over, exit animation, then the next round or settlement. curGameState
 * gates actions, so input during animations or after a round ends is ignored. Settlement packs the
 * results into JSON for LorviVioManager.GameSettle.
 */
using DG.Tweening;
using LitJson;
using TipManagement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LorviVio;
using TornefenNode;

public class SingleGameRootNode : Node
{
    [HideInInspector]
    public SingleGameBase currentGame;
    public Transform gamePnl;
    public GameCommonPnl gameCommonPnl;
    [HideInInspector]
    public SingleGameStatu curGameState = SingleGameStatu.None;
    [HideInInspector]
    public int maxLevel;
    [HideInInspector]
    public static GameObject CurrentTeachStep;
    private int level;
    private JsonData json;

    public static void LoadGame(int gameId, int level, int maxLevel)
    {
        Debug.Log("PlagGameStart");
        //关闭教学
        if (CurrentTeachStep != null)
        {
            Debug.Log("初始化PlagGameStart");
            CurrentTeachStep.SetActive(false);
            Object.DestroyImmediate(CurrentTeachStep);
        }
        SingleGameRootNode node = NodeManager.OpenFloatNode<SingleGameRootNode>("UIResources/Node");
        Debug.Log("初始化打开PlagGameStart");
        // The reopened node may still hold the previous game. DestroyImmediate matters here: with
        // Destroy the object would live until frame end, and LoadSingleGamePrefab's
        // GetComponentInChildren could find and reuse it.
        if (node.currentGame)
        {
            node.currentGame.Close();
            Object.DestroyImmediate(node.currentGame.gameObject);
        }
        SingleGameManager.Instance.singleGameRootNode = node;
        Debug.Log("初始化打开结束 SingleGameManager.Instance.singleGameRootNode");
        // 配置各游戏的游戏名
        string gameName = "";
        // Ids without a case, as well as 3, 4 and 5, leave gameName empty.
        switch (gameId)
        {
            case 2:
                gameName = "分门别类";
                break;
            case 6:
                gameName = "积少成多";
                break;
            case 7:
                gameName = "动物数独";
                break;
            case 11:
                gameName = "舒尔特表";
                break;
            case 1:
                gameName = "独一无二";
                break;
            case 22:
                gameName = "小兔快跑";
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
        }
        SingleGameManager.Instance.gameName = gameName;                 // 游戏名称
        SingleGameManager.Instance.gameId = gameId;                     // 游戏ID（gameId）
        AudioManager.Instance.StopMusic();                       // 停止音乐
        AudioManager.Instance.ClearAllTempAudio();               // 清除临时音效

        node.CreateGame(gameId, level, maxLevel, gameName);
    }

    public void CreateGame(int gameId, int level, int maxlevel, string gameName)
    {
        this.level = level;
        // The button is re-enabled because OpenSettle disables it at settlement.
        gameCommonPnl.btnMenu.GetComponent<Button>().interactable = true;
        maxLevel = maxlevel;

        //教学关第一关的逻辑
        if (SingleGameManager.Instance.IsTeach(gameId, level))
        {
            gameCommonPnl.gameObject.SetActive(false);
            CurrentTeachStep = LoadGameTeachingPrefab(gameId);
            return;
        }
        else
        {
            currentGame = LoadSingleGamePrefab(gameId);
            if (currentGame)
            {
                gameCommonPnl.gameObject.SetActive(true);
                SingleGameManager.Instance.currentGame = currentGame;
                currentGame.transform.SetAsFirstSibling();
                currentGame.GameInit(gameId, level);
                // GameStart runs 0.05 s after GameInit, so panel setup and the first round happen
                // later than this call.
                UIUtils.DelayExecuteAction(0.05f, () => GameStart(gameId, level));
            }
            else
            {
                // If no prefab could be loaded, the node closes and an error tip is shown instead.
                Close(true);  // 关闭此关
                TipManager.Instance.OpenTip(TipType.SimpleTip, "资源丢失，游戏加载失败！");
            }

        }
    }

    private SingleGameBase LoadSingleGamePrefab(int gameId)
    {
        // Passing true includes inactive children. A child whose config gameId matches is reused
        // instead of loading a new copy.
        SingleGameBase existingGame = gamePnl.GetComponentInChildren<SingleGameBase>(true);
        if (existingGame && existingGame.gameModel.gameConfig.commonConfig.gameId == gameId)
        {
            return existingGame;
        }

        string path = $"Game/SingleGame/SingleGame{gameId}";

        // The asset name and folder are both derived from the id. For example, id 7 loads
        // SingleGame7 from Game/SingleGame/SingleGame7/Prefab.
        GameObject obj = BundleManager.Instance.GetGameObject($"SingleGame{gameId}", path + "/Prefab");
        if (obj)
        {
            obj.AttachAndReset(gamePnl);
            SingleGameBase singleGame = obj.GetComponent<SingleGameBase>();
            if (singleGame)
            {
                singleGame.gameRoot = this;
                singleGame.transform.SetParent(gamePnl);
                return singleGame;
            }
            else
            {
                LogUtils.Log("找不到预制体上包含的SingleGameBase组件: " + singleGame);
            }
        }
        return null;
    }
    private GameObject LoadGameTeachingPrefab(int gameId)
    {

        // The teaching prefab is named Game{id}Teaching under Prefab/GameTeaching/Game{id}.
        // Passing false to SetParent keeps the prefab's local position and scale under gamePnl.
        GameObject obj = BundleManager.Instance.GetGameObject($"Game{gameId}Teaching", "Prefab/GameTeaching/Game" + gameId);
        if (obj)
        {
            obj.transform.SetParent(gamePnl.transform, false);
            return obj;
        }
        else
        {
            LogUtils.Log("找不到目标ID的教学关卡预制体: " + gameId);
        }
        return null;
    }

    private void GameStart(int gameId, int level)
    {
        // The panel takes the game mode from the manager and the failure switch from the loaded
        // game's config.
        gameCommonPnl.Init(gameId, SingleGameManager.Instance.gameMode, currentGame.gameModel.gameConfig.commonConfig.failSwitch);
        GameRoundStart();
    }

    public void GameReset()
    {
        // Reset reruns the full LoadGame teardown with the stored level and max level.
        LoadGame(SingleGameManager.Instance.gameId, level, maxLevel);
    }



    private void GameRoundStart(bool isRoundSuccess = false)
    {
        LogUtils.Log("游戏流程/状态变化：GameRoundStart");

        // Per-round counters are zeroed before the entry animation. The timer and the GamePlaying
        // state start only in the animation callback.
        currentGame.LoadRoundScene();
        currentGame.gameModel.curRoundRightCount = 0;
        currentGame.gameModel.curRoundWrongCount = 0;

        PlaySceneAnimation(true, isRoundSuccess, () =>
        {
            gameCommonPnl.StartTimer();                                 // 开始计时(等动画播放完之后才开始计时)
            SetGameStatu(SingleGameStatu.GamePlaying);                  // 设置游戏状态：游戏中
            currentGame.RoundStart();                                   // 执行每轮开局
            // The help audio plays 0.5 s after the round starts.
            UIUtils.DelayExecuteAction(0.5f, () =>
            {
                gameCommonPnl.PlayHelpMusic(currentGame.gameLevel);       // 播放器帮助音效    
            }
               );
        }
               );
    }

    public void GameRoundOver(bool isRoundSuccess, bool timeEnd = false)
    {
        LogUtils.Log("游戏流程/状态变化：GameRoundOver");

        // This guard prevents a round from ending twice. NextRoundOrSettle switches the state to
        // GameAnimationPlaying right away, so a second call during the exit animation returns
        // here.
        if (curGameState != SingleGameStatu.GamePlaying) return;

        //更新信息
        if (isRoundSuccess)
            currentGame.gameModel.rightRoundCount++;

        // On a time-out the game settles at once, and the animation is told the round failed. A
        // successful round has still been counted above.
        if (timeEnd)//有时间的倒计时到达了直接轮次结算
        {
            NextRoundOrSettle(false, true);
            return;
        }
        else
        {
            // The round is the last one when currentRoundIndex reaches allRoundNum - 1. For
            // example, with allRoundNum 3, indexes 0 and 1 continue and index 2 ends the game.
            bool isGameOver = currentGame.gameModel.currentRoundIndex >= (currentGame.gameModel.gameConfig.commonConfig.allRoundNum - 1);
            NextRoundOrSettle(isRoundSuccess, isGameOver);
        }
    }



    public void NextRoundOrSettle(bool isRoundSuccess, bool isGameOver)
    {
        LogUtils.Log("游戏流程/状态变化：NextRoundOrSettle");

        // The final score and the timer stop happen before the exit animation; settlement opens
        // only in its callback.
        if (isGameOver)
        {
            CalculateGameFinalScore();
            gameCommonPnl.StopTimer();
            PlaySceneAnimation(false, isRoundSuccess, () =>
                {
                    SetGameStatu(SingleGameStatu.GameRoundOver);
                    currentGame.RoundOver();
                    OpenSettle();
                }
                );
        }
        else
        {
            // The next config is fetched now but applied in the callback after RoundOver.
            // GameRoundStart then forwards isRoundSuccess to the entry animation.
            var nextConfig = currentGame.gameModel.GetNextRoundConfig();
            PlaySceneAnimation(false, isRoundSuccess, () =>
            {
                SetGameStatu(SingleGameStatu.GameRoundOver);
                currentGame.RoundOver();
                currentGame.gameModel.RefreshRoundData(nextConfig);
                GameRoundStart(isRoundSuccess);
            }
                );

        }
        // RefreshTop runs immediately, before either animation callback.
        gameCommonPnl.RefreshTop();


    }

    void OpenSettle()
    {

        json = new JsonData();
        json["gameId"] = currentGame.gameId;
        json["gameLevel"] = currentGame.gameLevel;
        // The reported time is rounded to two decimals, for example 12.3456 becomes 12.35, while
        // the star count below uses the unrounded time.
        json["timer"] = System.Math.Round(gameCommonPnl.GetCurrentTime(), 2);
        json["rightcount"] = currentGame.gameModel.allRightCount;
        json["wrongcount"] = currentGame.gameModel.allWrongCount;
        json["maxLevel"] = maxLevel;
        //结算显示的评级数目(默认为3星，10分一星)
        json["starcount"] = currentGame.GetStarCount(gameCommonPnl.GetCurrentTime(), currentGame.gameModel.allRightCount, currentGame.gameModel.allWrongCount);

        gameCommonPnl.btnMenu.GetComponent<Button>().interactable = false;                                          // 结算时候禁用菜单按钮  
        currentGame.StopSound();                                                                                    // 关闭声音  
                                                                                                                    // 原生接入（由发送此类消息进行结算）
        LorviVioManager.Instance.GameSettle(json.ToJson());
    }






    public void PlaySceneAnimation(bool isEnter, bool isRoundSuccess, UnityAction callback = null)
    {
        // The state changes before the game's animation starts. Each caller's callback sets the
        // next state, so actions arriving in between are dropped.
        SetGameStatu(SingleGameStatu.GameAnimationPlaying);                                                         // 设置游戏状态：游戏动画播放中
        currentGame.PlaySceneAnimation(isEnter, isRoundSuccess, callback);
    }

    public void SetGameStatu(SingleGameStatu gameStatu)
    {
        curGameState = gameStatu;
    }






    #region User Action Feedback 用户操作反馈
    public void RightAction(int resultCount, int targetItemId)
    {
        if (curGameState != SingleGameStatu.GamePlaying) return;
        // The game supplies the score change for a correct action, then IsRoundOver(true) decides
        // whether the round ends.
        gameCommonPnl.ChangeScore(currentGame.GetCurrentScoreDiffByRight(resultCount, targetItemId));
        gameCommonPnl.RefreshTopData();

        if (currentGame.IsRoundOver(true)) GameRoundOver(true);
    }

    public void WrongAction(int resultCount, int targetItemId)
    {
        if (curGameState != SingleGameStatu.GamePlaying) return;
        // The wrong-action amount is negated here. For example, a returned 5 lowers the score by
        // 5.
        gameCommonPnl.ChangeScore(-currentGame.GetCurrentScoreDiffByWrong(resultCount, targetItemId));
        gameCommonPnl.RefreshTopData();

        if (currentGame.IsRoundOver(false)) GameRoundOver(false);
    }

    public void MissAction(int resultCount, int targetItemId)
    {
        if (curGameState != SingleGameStatu.GamePlaying) return;
    }


    private void CalculateGameFinalScore()
    {
        // Bonuses for remaining time and remaining errors are added only when the config's failure
        // switch is on.
        if (IsEnableFailure())              // 开启失败机制
        {
            currentGame.gameModel.currentScore += currentGame.gameModel.GetSurplusTimeScore();
            currentGame.gameModel.currentScore += currentGame.gameModel.GetSurplusErrorScore();
        }
    }
    #endregion



    #region Game Common Panel 游戏公用面板控制
    public void RefreshGameCommonPnl(int level)
    {

    }

    public bool IsEnableFailure()
    {
        return currentGame.gameModel.gameConfig.commonConfig.failSwitch;
    }
    #endregion


}
