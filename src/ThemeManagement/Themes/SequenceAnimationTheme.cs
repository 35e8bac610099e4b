using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 序列帧动画主题类
    /// </summary>
    [Serializable]
    public class SequenceAnimationTheme : ITheme<SequenceAnimation>
    {
        // 序列帧
        [SerializeField] private List<Sprite> spriteFrames = new List<Sprite>();
        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(SequenceAnimation target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 如果序列帧没有配置
            if (spriteFrames == null || spriteFrames.Count == 0)
            {
                // 抛出无效操作异常
                throw new InvalidOperationException();
            }

            // 设置目标 Image 组件的 Sprite 为序列帧第 0 帧
            target.GetComponent<Image>().sprite = spriteFrames[0];
            // 设置目标序列帧序
            target.SpriteFrames = spriteFrames;
        }
    }
}
