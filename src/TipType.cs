/// <summary>
/// A simple tip closes by itself; an alert with no time stays until it is tapped.
/// </summary>
public enum TipType
{
    SimpleTip,
    AlertTip,
}
