/*
 * Whenever the object is enabled or RefreshContent is called, it copies one section of text and
 * the font settings onto the sibling Text. The Text is never read back, so any change made to it
 * directly is overwritten on the next refresh.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多语言文本框：text 可用 ConstantUtils.MultilingualTagStart/End 分成按语言排列的段落，
/// RefreshContent 把当前语言那一段（本应用只有一种语言：第一段）连同字体设置显示到同物体的 Text 上；
/// 没有语言段的文本原样显示。
/// </summary>
[RequireComponent(typeof(Text))]
public class MultilingualText : MonoBehaviour
{
    // 多语言文本（可含多个语言段）
    public string text = "";
    public FontStyle fontStyle = FontStyle.Normal;
    public int fontSize = 14;
    public float lineSpacing = 1f;
    public TextAnchor alignment = TextAnchor.UpperLeft;

    private void OnEnable()
    {
        RefreshContent();
    }

    /// <summary>
    /// 更新多语言文本框内容
    /// </summary>
    public void RefreshContent()
    {
        var label = GetComponent<Text>();
        label.text = Section(text);
        label.fontStyle = fontStyle;
        label.fontSize = fontSize;
        label.lineSpacing = lineSpacing;
        label.alignment = alignment;
    }

    // 第一个语言段的内容；没有完整的语言段时返回原文本
    private static string Section(string content)
    {
        // Null and empty input are returned unchanged.
        if (string.IsNullOrEmpty(content))
        {
            return content;
        }

        int start = content.IndexOf(ConstantUtils.MultilingualTagStart, System.StringComparison.Ordinal);
        if (start < 0)
        {
            return content;
        }

        // The search for the end tag starts after the start tag, so the section leaves both tags
        // out. If no end tag follows, the whole content is shown, tags included.
        start += ConstantUtils.MultilingualTagStart.Length;
        int end = content.IndexOf(ConstantUtils.MultilingualTagEnd, start, System.StringComparison.Ordinal);
        return end < 0 ? content : content.Substring(start, end - start);
    }
}
