using LitJson;
using UnityEngine;


/// <summary>
/// Subclasses extend DecodeJsonData to read their own round fields.
/// </summary>
public class GameRoundConfig 
{
    public int roundId;

    public virtual void DecodeJsonData(JsonData json, int roundId)
    {
        // The base class only records the id.
        this.roundId = roundId;
    }

    /// <summary>
    /// 100% 是 1 次，而不是 0 次，所以 设置1 为 默认值，保证 玩游戏的时候，每一轮，达到期望得分，
    /// 而不是 默认 一进来就 给分
    /// </summary>
    public int curRoundTargetCount = 1;
}
