using System;
using System.Collections.Generic;
using ThemeManagement.Themes;
using UnityEngine;

namespace ThemeManagement.Configs
{
    /// <summary>
    /// 多语言文本框配置类
    /// </summary>
    [Serializable]
    public class MultilingualTextConfig : Config<MultilingualTextTheme, MultilingualText>
    {
        // MultilingualText 主题集合
        [SerializeField] private List<MultilingualTextTheme> multilingualTextThemes = new List<MultilingualTextTheme>();

        /// <summary>
        /// 应用的主题集合
        /// 注意：
        /// 此主题集合不唯一，也就是不同的主题容器都有自己独立的这个属性，
        /// 每个主题容器所应用的自身的主题配置都不同。
        /// </summary>
        public override List<MultilingualTextTheme> Themes => multilingualTextThemes;
    }
}
