using System;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 纹理主题类
    /// </summary>
    [Serializable]
    public sealed class TextureTheme : ITheme<RawImage>
    {
        // 纹理
        [SerializeField] private Texture2D texture = null;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void ITheme<RawImage>.Apply(RawImage target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标纹理为当前主题的纹理
            target.texture = texture;
        }
    }
}
