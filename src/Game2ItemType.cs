/// <summary>
/// The item in the centre queue, or one held by the left or right group.
/// </summary>
public enum Game2ItemType
{
    CenterElement,
    TargetElement,
}
