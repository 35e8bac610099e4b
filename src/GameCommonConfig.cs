using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-level rules read from the level table; a missing TargetScore is -1, which the top bar treats
/// as no score target.
/// </summary>
public class GameCommonConfig 
{
    // 游戏id
    public int gameId;
    // 游戏等级
    public int gameLevel;
    //游戏最大等级
    public int maxLevel;
    /// <summary>
    /// 关于这个等级 一个 需要通过几轮 得到几个星星
    /// </summary>
    public int allRoundNum;
    /// <summary>
    /// 游戏时间长度
    /// </summary>
    public int gameTime;
    /// <summary>
    /// 最大错误次数
    /// </summary>
    public int maxWrongCount;
    /// <summary>
    /// 当前等级对应的连续的 流程轮数
    /// </summary>
    public List<string> allRoundByLevel;
    /// <summary>
    /// 本游戏或者 每轮的目标分数
    /// </summary>
    public int targetScore;
    /// <summary>
    /// 升级分数
    /// </summary>
    public int levelUpScore;
    /// <summary>
    /// 超时扣分 初期为正分
    /// </summary>
    public int surplusTimeScore;
    /// <summary>
    /// 答错 扣分 这里忘了 倒计时结束扣分 即 玩完游戏时间到了扣分
    /// </summary>
    public int surplusWrongScore;

    /// <summary>
    /// Read from Teach as an integer, 0 if missing.
    /// </summary>
    public int isTeach;

    public bool failSwitch;
    /// <summary>
    /// Key -1 holds a single score that applies to every case.
    /// </summary>
    public Dictionary<int, int> clickRightScoreDic;
    public Dictionary<int, int> clickWrongScoreDic;
}
