/// <summary>
/// The tutorial type. Any type but Normal is put into the tutorial prefab name (Game{Type}{id}Teaching).
/// </summary>
public enum GameTeachingTypeEnum
{
    Normal,
}
