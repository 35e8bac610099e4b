using System;
using UGUIExtend;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 只支持 UGUI 的描边主题类
    /// </summary>
    [Serializable]
    public class GraphicOutLineTheme : ITheme<GraphicOutline>
    {
        // 描边颜色
        [SerializeField] private Color effectColor = default;
        // 描边距离
        [SerializeField] private Vector2 effectDistance = default;
        // 是否使用 UGUI Graphic 图形的透明度
        [SerializeField] private bool useGraphicAlpha = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(GraphicOutline target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标描边颜色
            target.effectColor = effectColor;
            // 设置目标描边距离
            target.effectDistance = effectDistance;
            // 设置目标是否使用 UGUI Graphic 图形的透明度
            target.useGraphicAlpha = useGraphicAlpha;
        }
    }
}
