/// <summary>
/// A game's state: input counts only while GamePlaying.
/// </summary>
public enum SingleGameStatu
{
    None,
    GamePlaying,
    GameAnimationPlaying,
    GameRoundOver,
}
