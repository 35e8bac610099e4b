using LitJson;

/// <summary>
/// 游戏数据json 解析
/// </summary>
public class Game7RoundConfig : GameRoundConfig
{
    /// <summary>
    /// 关卡id
    /// </summary>
    public int passId;
    /// <summary>
    /// 展示数独宫的数量
    /// </summary>
    public int palaceNum;
    /// <summary>
    /// 已显示数字的数量
    /// </summary>
    public int knownCount;
    /// <summary>
    /// 分为有宫或者无宫
    /// </summary>
    public int Isgroup;

    public override void DecodeJsonData(JsonData json, int roundId)
    {
        // Missing fields default to "0". A present but non-numeric value makes int.Parse throw.
        passId = int.Parse(json.TryGetString("RoundId", "0"));
        palaceNum = int.Parse(json.TryGetString("PalaceCount", "0"));
        knownCount = int.Parse(json.TryGetString("KnownCount", "0"));
        Isgroup= int.Parse(json.TryGetString("IsGroup", "0"));
    }
}
