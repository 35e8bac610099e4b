using System;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 多语言文本框主题类
    /// </summary>
    [Serializable]
    public class MultilingualTextTheme : ITheme<MultilingualText>
    {
        // 多语言文本框显示的文本
        [SerializeField] private string text = default;
        // 多语言文本框显示的文本样式（emmm... 一般来说选择 None 即可）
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
        public void Apply(MultilingualText target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标多语言文本框显示的文本
            target.text = text;
            // 设置目标多语言文本框显示的文本样式
            target.fontStyle = fontStyle;
            // 设置目标多语言文本框的文本字体大小
            target.fontSize = fontSize;
            // 设置目标多语言文本框的文本行间距
            target.lineSpacing = lineSpacing;
            // 设置目标多语言文本框的文本对齐方式
            target.alignment = alignment;
            // 更新多语言文本框内容
            target.RefreshContent();
        }
    }
}
