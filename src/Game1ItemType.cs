/// <summary>
/// Tile types. NonAnswer and Placeholder are the names the controller assigns; they are the same
/// values as IncorrectAnswer and Nothing, which the item's click switch handles.
/// </summary>
public enum Game1ItemType
{
    Answer,
    IncorrectAnswer,
    Nothing,
    NonAnswer = IncorrectAnswer,
    Placeholder = Nothing,
}
