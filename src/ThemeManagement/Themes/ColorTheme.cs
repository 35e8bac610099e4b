using System;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// UGUI.Graphic 颜色主题类
    /// </summary>
    [Serializable]
    public sealed class ColorTheme : ITheme<Graphic>
    {
        // 颜色
        [SerializeField] private Color color = Color.white;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void ITheme<Graphic>.Apply(Graphic target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标颜色为当前主题的颜色
            target.color = color;
        }
    }
}
