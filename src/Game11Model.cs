/*
 * Keeps the round configuration for this game, re-cast on every round refresh.
 */
using UnityEngine;

public class Game11Model : GameModelBase
{
    public Game11RoundConfig currentConfig;

    public Game11Model(GameRoundConfig config, LorviVio.SingleGameBase page) : base(config, page)
    {

    }

    public override void RefreshRoundData(GameRoundConfig roundConfig)
    { 
        // Throws InvalidCastException if the supplied config is not a Game11RoundConfig.
        this.currentConfig = (Game11RoundConfig)roundConfig;
    }
}
