using LitJson;
using UnityEngine;
using UnityEngine.UI;
using LorviVio;

/// <summary>
/// Holds one game's progress counters; subclasses refill round data through RefreshRoundData.
/// </summary>
public class GameCheckPointDataModel
{

    public SingleGameBase currentGame;

    public GameConfig gameConfig;

    //游戏 总时长
    public float playTime;

    //错误数量
    public int wrongCount;

    // 本次通关目标 正确消除 个数
    public int targetCount;

    /// <summary>
    /// 每一关 正确的 消除的
    /// </summary>
    public int rightCount = 0;

    public GameCheckPointDataModel(GameConfig config,SingleGameBase page)
    {
        currentGame = page;
        gameConfig = config;
        // Virtual call from the constructor: an override runs before the subclass's own
        // constructor body and field setup.
        RefreshRoundData(gameConfig.roundConfig);
    }

    /// <summary>
    /// 每一轮结束刷新 下一轮数据
    /// </summary>
    /// <param name="roundConfig"></param>
    public virtual void RefreshRoundData(GameRoundConfig roundConfig)
    {
        return;
    }
}
