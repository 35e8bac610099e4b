/// <summary>
/// 方块旋转方向
/// </summary>
public enum Game1ItemRotateType
{
    None,
    Clockwise,
    Counterclockwise,
}
