/*
 * Reads one level's settings for the tile-matching round from a JSON row, parsing each string
 * field; the target count goes into the base class's curRoundTargetCount.
 */
using LitJson;
using System.Collections.Generic;

public class Game2RoundConfig : GameRoundConfig {
    public int passId;
    public int elementShapeCount; // 元素形状数量 （外框形状）
    public int elementColorCount; // 元素颜色数量
    public int elementCount; // 排序元素数量
    /// <summary>
    /// Game2Timer treats index 1 as the shortest exchange interval.
    /// </summary>
    public List<int> exchangeTimeRange; // 交换的时间 10 - 5 s
    public int exchangeReductionTime; // 交互缩短时间   下限5秒
    public int helpAutoDisposeCount;//连续答错次数


    public override void DecodeJsonData(JsonData json, int roundId) {
        passId = int.Parse(json.TryGetString("Level"));
        elementShapeCount = int.Parse(json.TryGetString("ElementShapeCount"));
        elementColorCount = int.Parse(json.TryGetString("ElementColorCount"));
        elementCount = int.Parse(json.TryGetString("ElementCount"));
        curRoundTargetCount = int.Parse(json.TryGetString("TargetNumber"));
        // "10,5" becomes [10, 5]; any non-numeric part makes int.Parse throw.
        exchangeTimeRange = new List<string>(json.TryGetString("ExchangeTimeRange").Split(','))
                .ConvertAll<int>((string x) => int.Parse(x));
        exchangeReductionTime = int.Parse(json.TryGetString("ExchangeReductionTime"));
        helpAutoDisposeCount = int.Parse(json.TryGetString("HelpAutoDisposeCount"));

    }
}
