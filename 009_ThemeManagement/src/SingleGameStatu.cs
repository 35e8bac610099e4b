/// <summary>
/// Input counts only while GamePlaying.
/// </summary>
public enum SingleGameStatu
{
    None,
    GamePlaying,
    GameAnimationPlaying,
    GameRoundOver,
}
