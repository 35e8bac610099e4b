using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three lists are read per combo step, so their indexes line up with each other.
/// </summary>
public class GameComboConfig 
{
    /// <summary>
    /// 连击数量
    /// </summary>
    public int count = 0;
    /// <summary>
    /// 每次连击次数
    /// </summary>
    public List<int> comboCount = new List<int>();
    /// <summary>
    /// 每次连击清除时间
    /// </summary>
    public List<float> comboClearTime = new List<float>();
    /// <summary>
    /// 每次连击时获得分数
    /// </summary>
    public List<float> scoreRatio = new List<float>();
}
