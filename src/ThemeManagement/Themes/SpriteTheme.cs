using System;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 图片主题类
    /// </summary>
    [Serializable]
    public sealed class SpriteTheme : ITheme<Image>
    {
        // 图片精灵
        [SerializeField] private Sprite sprite = null;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void ITheme<Image>.Apply(Image target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标 Image Component Sprite(精灵)为当前主题的 Sprite
            target.sprite = sprite;
        }
    }
}
