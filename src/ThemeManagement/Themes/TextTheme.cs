using System;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 文本主题类
    /// </summary>
    [Serializable]
    public sealed class TextTheme : ITheme<Text>
    {
        // Text 组件显示的文本
        [SerializeField] private string text = null;
        // 文本样式
        [SerializeField] private FontStyle fontStyle = default;
        // 文本字体大小
        [SerializeField] private int fontSize = default;
        // 文本行间距
        [SerializeField] private float lineSpacing = default;
        // 文本对齐方式
        [SerializeField] private TextAnchor alignment = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void ITheme<Text>.Apply(Text target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标显示的文本
            target.text = text;
            // 设置目标的文本样式
            target.fontStyle = fontStyle;
            // 设置目标文本字体大小
            target.fontSize = fontSize;
            // 设置目标文本行间距
            target.lineSpacing = lineSpacing;
            // 设置目标文本对齐方式
            target.alignment = alignment;
        }
    }
}
