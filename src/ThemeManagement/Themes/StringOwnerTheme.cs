using System;
using ThemeManagement.Owners;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// string 持有者主题类
    /// </summary>
    [Serializable]
    public class StringOwnerTheme : ITheme<StringOwner>
    {
        // 存储当前主题的 string 值
        [SerializeField] private string @string = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(StringOwner target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标的值为当前主题存储的 string 值
            target.Value = @string;
        }
    }
}
