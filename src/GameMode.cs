/// <summary>
/// The game mode. The value names the config tables (Game{id}_{(int)mode}Config), so free mode is 1.
/// </summary>
public enum GameMode
{
    GAME_MODE_FREE = 1,
}
