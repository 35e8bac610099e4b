using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab栏
/// </summary>
public class TabGroup : ToggleGroup
{
    /// <summary>
    /// 当前活动的界面
    /// </summary>
    [HideInInspector]
    public GameObject currentActivityPage;
    /// <summary>
    /// 当前选中的Tab
    /// </summary>
    [HideInInspector]
    public Tab currentSelectTab;
}
