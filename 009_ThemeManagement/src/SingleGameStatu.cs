/// <summary>
/// 单个游戏的状态: input counts only while GamePlaying.
/// </summary>
public enum SingleGameStatu
{
    None,
    GamePlaying,
    GameAnimationPlaying,
    GameRoundOver,
}
