using System;
using ThemeManagement.Owners;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// Color 持有者主题类
    /// </summary>
    [Serializable]
    public class ColorOwnerTheme : ITheme<ColorOwner>
    {
        // 存储当前主题的 Color 值
        [SerializeField] private Color color = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(ColorOwner target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标的值为当前主题存储的 Color 值
            target.Value = color;
        }
    }
}
