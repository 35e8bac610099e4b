/*
 * Swaps plain spaces in the sibling Text for no-break spaces whenever its vertices are rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

// 使用方法：给不希望在空格处换行的Text对象添加此脚本，文本中的空格会被替换为不换行空格。
[RequireComponent(typeof(Text))]
public class TextNonBreakingSpace : MonoBehaviour
{
    // '\u00A0' 为不换行空格
    private static readonly string no_breaking_space = '\u00A0'.ToString();

    void Awake()
    {
        Text txt = GetComponent<Text>();
        txt.RegisterDirtyVerticesCallback(() =>
        {
            // After replacement no plain space remains, so the text update this triggers stops
            // here.
            if (txt.text.Contains(" "))
                txt.text = txt.text.Replace(" ", no_breaking_space);
        });
    }
}
