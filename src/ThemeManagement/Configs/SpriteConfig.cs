/*
 * Binds an Image target to a list of SpriteThemes, so the base Apply(i) sets that Image's sprite
 * from the i-th theme.
 */
using System;
using System.Collections.Generic;
using ThemeManagement.Themes;
using UnityEngine;
using UnityEngine.UI;

namespace ThemeManagement.Configs
{
    /// <summary>
    /// 图片配置类
    /// </summary>
    [Serializable]
    public sealed class SpriteConfig : Config<SpriteTheme, Image>
    {
        /// <summary>
        /// Each config instance has its own list; its order defines which index Apply accepts for
        /// each sprite.
        /// </summary>
        [SerializeField] private List<SpriteTheme> spriteThemes = new List<SpriteTheme>();

        /// <summary>
        /// 应用的主题集合
        /// 注意：
        /// 此主题集合不唯一，也就是不同的主题容器都有自己独立的这个属性，
        /// 每个主题容器所应用的自身的主题配置都不同。
        /// </summary>
        public override List<SpriteTheme> Themes => spriteThemes;
    }
}
