/// <summary>
/// How the map is flipped. Round configs list these by number in FlipMode ("1,2"), counted from 1.
/// </summary>
public enum Game7MapFlipType
{
    HorizontalFlip = 1,
    VerticalFlip = 2,
    ClockwiseRotate = 3,
    AnticlockwiseRotate = 4,
}
