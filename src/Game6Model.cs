/*
 * Keeps the latest round config, cast to Game6RoundConfig, for this model's use.
 */
using LorviVio;

public class Game6Model : GameModelBase
{
    public Game6RoundConfig currentConfig;
    public Game6Model(GameRoundConfig config, SingleGameBase page) : base(config, page)
    {
    }

    public override void RefreshRoundData(GameRoundConfig roundConfig)
    {
        // A config of another type throws InvalidCastException; null passes through.
        currentConfig = (Game6RoundConfig)roundConfig;
    }

}
