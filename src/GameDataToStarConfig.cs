using LitJson;
using UnityEngine;

/// <summary>
/// Star thresholds for one level; a missing field becomes 0.
/// </summary>
public class GameDataToStarConfig
{
    /// <summary>
    /// 游戏过关 一级过关分数
    /// </summary>
    public int scoreToStar1;
    /// <summary>
    /// 游戏过关 二级过关分数
    /// </summary>
    public int scoreToStar2;
    /// <summary>
    /// 游戏过关 三级过关分数
    /// </summary>
    public int scoreToStar3;
    /// <summary>
    /// 游戏过关 过关时间两星要求
    /// </summary>
    public int timeToStar1;
    /// <summary>
    /// 游戏过关 过关时 错误次数 三星要求
    /// </summary>
    public int errorToStar2;
    /// <summary>
    /// 游戏过关 错误次数 两星 要求 以内
    /// </summary>
    public int errorToStar1;
    /// <summary>
    /// 游戏过关时 时间在 一星的 时间 内
    /// </summary>
    public int timeToStar2;

    public GameDataToStarConfig(int gameId,int level)
    {
        JsonData json = SingleGameManager.Instance.GetGameJsonDataByGameId(string.Format("Game{0}ScoreToStar", gameId),gameId);
        // The row is picked by matching the Level column to the level number.
        JsonData gameStarDataJson = json.MatchJsonByIndex(level.ToString(), "Level");
        scoreToStar1 = gameStarDataJson.TryGetInt("Star1Score",0);
        scoreToStar2 = gameStarDataJson.TryGetInt("Star2Score", 0);
        scoreToStar3 = gameStarDataJson.TryGetInt("Star3Score", 0);
        timeToStar1 = gameStarDataJson.TryGetInt("Star1Time", 0);
        errorToStar2 = gameStarDataJson.TryGetInt("Star2Error", 0);
        timeToStar2 = gameStarDataJson.TryGetInt("Star2Time", 0);
        errorToStar1 = gameStarDataJson.TryGetInt("Star1Error", 0);
    }
}
