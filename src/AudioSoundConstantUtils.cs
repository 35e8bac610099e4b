/// <summary>
/// 音效名字-常量
/// </summary>
public class AudioSoundConstantUtils{
    /// <summary>
    /// Each value is a literal sound name, and the numbered field names give no hint of the sound,
    /// so the value is the only description. Being const, every value is copied into each calling
    /// assembly at compile time, so changing one here takes effect only once those assemblies are
    /// rebuilt.
    /// </summary>
    public const string AudioName1 = "ChangeRoad";
    public const string AudioName2 = "ClickWrong";
    public const string AudioName3 = "GameClick";
    public const string AudioName4 = "GameClickRight";
    public const string AudioName5 = "GameCountDown";
    public const string AudioName6 = "GameExitScene";
    public const string AudioName7 = "GameWrong";
    /// <summary>
    /// AudioName8 and AudioName7 hold the same values as the named fields GameRight and GameWrong
    /// further down, so either field of a pair yields the same string.
    /// </summary>
    public const string AudioName8 = "GameRight";
    public const string AudioName9 = "GameRoundStart";
    public const string AudioName10 = "Shoot";
    public const string AudioName11 = "GameOverCountDown";
    public const string AudioName12 = "JionBox";
    public const string AudioName13 = "CarCrash";
    public const string AudioName14 = "Plus";
    public const string AudioName15 = "ShootRight";
    public const string AudioName16 = "chaidanhuadong";
    public const string AudioName17 = "Click";
    public const string AudioName18 = "Organ";
    public const string AudioName19 = "GameEnter";
    public const string AudioName20 = "Electric";
    public const string AudioName21 = "Right";
    public const string AudioName22 = "SelectAnswer";
    public const string AudioName23 = "Wrong";
    public const string AudioName24 = "Flop";
    public const string AudioName25 = "GameSlide";
    public const string AudioName26 = "GameChange";
    public const string AudioName27 = "ShowAnser";
    public const string AudioName28 = "GameScesess";
    public const string AudioName29 = "GameHit";
    public const string AudioName30 = "GameMove";
    public const string AudioName31 = "GameMug";
    public const string AudioName32 = "GameClock";
    public const string AudioName33 = "GameCantClick";
    public const string AudioName34 = "GameSea";
    public const string AudioName35 = "Selet";
    public const string AudioName36 = "Cooking";
    public const string AudioName37 = "ActionWrong";
    public const string AudioName38 = "Push";
    public const string AudioName39 = "Open";
    // 游戏的进入和退出
    public const string GameEnterOrExit = "GameEnterOrExit";
    // 游戏的删除动画
    public const string GameDelete = "GameDelete";
    // 游戏正确 点击显示对号时候的音效
    public const string GameRight = "GameRight";
    /// <summary>
    /// Same value as AudioName7.
    /// </summary>
    public const string GameWrong = "GameWrong";
    // 回弹
    public const string GameBack = "Game_Back";
    /// <summary>
    /// Same value as AudioName3. Among the named fields in this class, only GameBack has a value
    /// that differs from its field name, with an underscore in Game_Back, so a search for the field
    /// name's text will not find it.
    /// </summary>
    public const string GameClick = "GameClick";
    // 领取奖励的闪光
    public const string Shining = "Shining";
}
