/*
 * Holds one round's puzzle settings, read from a JSON row by DecodeJsonData. Each field is parsed
 * from a string, with "0" passed to TryGetString as the fallback.
 */
using LitJson;
using LorviVio;

public class Game6RoundConfig : GameRoundConfig {

    /// <summary>
    /// 题目编号
    /// </summary>
    public int passID;
    //数字最小值
    public int targetMin;
    //数字最大值
    public int targetMax;
    //数组拆分组数
    public int formTargetCount;
    //干扰项数量
    public int interfereCount;
    //地图表编号
    public int mapConfigId;
    //是否刷新0否1是
    public int isRefresh;
    /**
      *解析配置表数据
     **/
    public override void DecodeJsonData(JsonData json, int roundId) {
        // 缓存ID
        passID =int.Parse(json.TryGetString("RoundId", "0"));
        // targetMin and targetMax are both inclusive bounds for the target that Game6Node draws.
        targetMin = int.Parse(json.TryGetString("TargetMin", "0"));
        targetMax = int.Parse(json.TryGetString("TargetMax", "0"));
        formTargetCount = int.Parse(json.TryGetString("FormTargetCount", "0"));
        interfereCount = int.Parse(json.TryGetString("InterfereCount", "0"));
        mapConfigId = int.Parse(json.TryGetString("MapConfigId", "0"));
        // TargetNumber fills the inherited curRoundTargetCount, the number of solved puzzles
        // Game6Node needs before the round ends.
        curRoundTargetCount = int.Parse(json.TryGetString("TargetNumber", "0"));
        isRefresh= int.Parse(json.TryGetString("IsRefresh", "0"));
    }
 }
