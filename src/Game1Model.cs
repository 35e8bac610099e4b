/*
 * Defines a cloneable per-item record and a model that keeps the round configuration, re-cast from
 * the base type whenever a round refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game1ItemModel : System.ICloneable
{
    public int ColorIndex;
    public int TextureIndex;
    public Game1ItemRotateType RotateType;
    public int Count;
    public bool IsAnswer;
    public bool HasRotatedSiblings;

    public object Clone()
    {
        // MemberwiseClone makes a shallow copy, so any reference-type fields would be shared.
        return this.MemberwiseClone();
    }
}

public class Game1Model : GameModelBase
{
    /// <summary>
    /// 题目配置
    /// </summary>
    public Game1RoundConfig RoundConfig { get; set; }

    public Game1Model(GameRoundConfig config, LorviVio.SingleGameBase page) : base(config, page)
    {

    }

    public override void RefreshRoundData(GameRoundConfig roundConfig) {
        // The cast throws if roundConfig is not a Game1RoundConfig.
        RoundConfig = (Game1RoundConfig)roundConfig;
    }
}
