/*
 * Keeps the current round's config and rebuilds the current game's map data, emptying its bomb
 * item list first.
 */
using UnityEngine;
using LorviVio;

public class Game22Model : GameModelBase
{
    public Game22RoundConfig currentConfig;
    public Game22Model(GameRoundConfig config, SingleGameBase page) : base(config, page)
    {
    }
    public override void RefreshRoundData(GameRoundConfig roundConfig)
    {
        // The cast throws InvalidCastException if given any other config type.
        currentConfig = (Game22RoundConfig)roundConfig;
    }
    public void RefreshCurrentRoundTargetItems()
    {
        // Assumes currentGame is a Game22Node.
        Game22Node bombNode = (Game22Node)currentGame;
        bombNode.map.currentBombItems.Clear();
        bombNode.map.RefreshMapData();
    }
}
