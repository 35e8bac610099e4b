/*
 * Builds the configuration for one game level from JSON tables. It caches the level table and the
 * round table of the current mode, decodes that mode's row for the requested level into a
 * GameCommonConfig, and builds the star thresholds. It then decodes the level's first round into
 * the GameRoundConfig the caller passed in, so a subclass can parse its own fields. Any exception
 * along the way is caught, shown as an alert and logged, which can leave later fields null.
 */
using LitJson;
using System.Collections.Generic;
using TipManagement;
using UnityEngine;
using TornefenTimer;

/// <summary>
/// 游戏 配置表
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 通用数据配置
    /// </summary>
    public GameCommonConfig commonConfig;
    /// <summary>
    /// 每一关数据配置
    /// </summary>
    public GameRoundConfig roundConfig;
    /// <summary>
    /// 分数转化星星数据配置
    /// </summary>
    public GameDataToStarConfig gameDataToStarConfig;

    /// <summary>
    /// Keyed by game mode; RefreshAllJsonData replaces an entry only when the new lookup returned a
    /// table, so an older table stays if the lookup returns null.
    /// </summary>
    public Dictionary<GameMode, JsonData> allTypeGameConfigs = new Dictionary<GameMode, JsonData>();
    public Dictionary<GameMode, JsonData> allTypeRoundConfigs = new Dictionary<GameMode, JsonData>();

    /// <summary>
    /// The mode comes from SingleGameManager, not from a parameter. For game 3 in mode 1 the tables
    /// are "Game3_1Config" and "Game3_1PassConfig". maxLevel is the number of rows in the level
    /// table.
    /// </summary>
    public GameConfig(int gameId,int gameLevel, GameRoundConfig gameRoundConfig)
    {
        try
        {
            GameMode configType = SingleGameManager.Instance.gameMode;
            RefreshAllJsonData(gameId, configType);
            // 初始化 基本关卡 通用数据
            commonConfig = DecodeCommonConfig(allTypeGameConfigs[configType].MatchJsonByIndex(gameLevel.ToString(), "Level"));
            commonConfig.maxLevel = allTypeGameConfigs[configType].Count;
            commonConfig.gameId = gameId;
            commonConfig.gameLevel = gameLevel;
            gameDataToStarConfig = new GameDataToStarConfig(gameId, gameLevel);
            //初始化每关数据
            int roundId = int.Parse(commonConfig.allRoundByLevel[0]);
            JsonData json = allTypeRoundConfigs[configType].MatchJsonByIndex(roundId.ToString(),0);
            // The caller's object is kept and filled through the virtual DecodeJsonData, so the
            // subclass type the caller chose is preserved.
            roundConfig = gameRoundConfig;
            roundConfig.DecodeJsonData(json, roundId);
        }
        catch (System.Exception e)
        {
            TipManager.Instance.OpenTip(TipType.AlertTip, "数据加载异常！");
            LogUtils.LogError("游戏配置表读取异常：" + e.ToString(), true);
        }
    }

    private void RefreshAllJsonData(int gameId,GameMode configType)
    {

        JsonData gameConfig = SingleGameManager.Instance.GetGameJsonDataByGameId(string.Format("Game{0}_{1}Config", gameId, (int)configType), gameId);
        
        if (gameConfig != null)
        {
            if (!allTypeGameConfigs.ContainsKey(configType))
                allTypeGameConfigs.Add(configType, gameConfig);
            else
                allTypeGameConfigs[configType] = gameConfig;
        }
        JsonData gameRoundConfig = SingleGameManager.Instance.GetGameJsonDataByGameId(string.Format("Game{0}_{1}PassConfig", gameId, (int)configType), gameId);
        if (gameRoundConfig != null)
        {
            if (!allTypeRoundConfigs.ContainsKey(configType))
                allTypeRoundConfigs.Add(configType, gameRoundConfig);
            else
                allTypeRoundConfigs[configType] = gameRoundConfig;
        }
    }

    /// <summary>
    /// If PassRound is empty, the config keeps its defaults and allRoundByLevel stays null, so the
    /// constructor's allRoundByLevel[0] throws into its catch.
    /// </summary>
    private GameCommonConfig DecodeCommonConfig(JsonData json)
    {
        GameCommonConfig config = new GameCommonConfig();
        string  passRound = json.TryGetString("PassRound", "");
        if (!string.IsNullOrEmpty(passRound))
        {
            string[] roundIds = passRound.Split(',');
            config.allRoundNum = roundIds.Length;
            config.allRoundByLevel = new List<string>(roundIds);
            config.gameTime = json.TryGetInt("GameTime", 0);

            config.maxWrongCount = json.TryGetInt("ErrorTimes", 0);
            config.isTeach = json.TryGetInt("Teach", 0);
            // The default -1 means there is no target score; GameCommonPnl then fills the progress
            // bar from correct answers instead of from the score.
            config.targetScore = json.TryGetInt("TargetScore", -1);
            config.surplusTimeScore = json.TryGetInt("SurplusTimeAddScore", 0);
            config.surplusWrongScore = json.TryGetInt("SurplusErrorToScore", 0);
            config.failSwitch =  json.TryGetBoolBy_1_0("FailSwitch", false) ;

            config.clickRightScoreDic = new Dictionary<int, int>();
            string clickRightScore = json.TryGetString("ClickRightScore", "");
            // "1:10|2:20" becomes {1:10, 2:20}, and a plain "5" becomes {-1:5}. An empty value
            // makes int.Parse throw, and a repeated key makes Add throw; both end in the
            // constructor's catch.
            if (clickRightScore.Contains(":"))
            {
                string[] pairs = clickRightScore.Split('|');
                for (int i = 0; i < pairs.Length; i++)
                {
                    string[] pair = pairs[i].Split(':');
                    config.clickRightScoreDic.Add(int.Parse(pair[0]), int.Parse(pair[1]));
                }
            }
            else
            {
                config.clickRightScoreDic.Add(-1, int.Parse(clickRightScore));
            }

            config.clickWrongScoreDic = new Dictionary<int, int>();
            string clickWrongScore = json.TryGetString("ClickWrongScore", "") ;
            if (clickWrongScore.Contains(":"))
            {
                string[] pairs = clickWrongScore.Split('|');
                for (int i = 0; i < pairs.Length; i++)
                {
                    string[] pair = pairs[i].Split(':');
                    config.clickWrongScoreDic.Add(int.Parse(pair[0]), int.Parse(pair[1]));
                }
            }
            else
            {
                config.clickWrongScoreDic.Add(-1,int.Parse(clickWrongScore));
            }
        }
       
        return config;
    }
}
