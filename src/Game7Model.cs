/*
 * Keeps the current round's settings, replaced with the game-specific config type on each refresh.
 */
using UnityEngine;
using LorviVio;
public class Game7Model: GameModelBase
{
    public  Game7RoundConfig currentConfig;
    public Game7Model(GameRoundConfig config, SingleGameBase page) : base(config,page)
    {
 
    }
    public override void RefreshRoundData(GameRoundConfig roundConfig)  
    {
        // A config of another type throws InvalidCastException here; null is stored as null.
        currentConfig = (Game7RoundConfig)roundConfig; 
    }
}
