/// <summary>
/// 提示类型: a simple tip closes by itself; an alert with no time stays until it is tapped.
/// </summary>
public enum TipType
{
    SimpleTip,
    AlertTip,
}
