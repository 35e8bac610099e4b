/*
 * It gathers thirteen serialized config lists into one flat sequence of (theme count, apply)
 * pairs. A theme index is pushed to every config through that sequence, and the usable theme count
 * is taken from it, for example 2 for configs holding 3, 5 and 2 themes. Configs is rebuilt on
 * every read, so edits to the lists take effect immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThemeManagement.Configs;
using ThemeManagement.Themes;
using UnityEngine;

namespace ThemeManagement
{
    /// <summary>
    /// 主题配置处理类，挂在游戏预制体根节点上，持有该游戏的全部主题配置
    /// </summary>
    public class ConfigHandler : MonoBehaviour
    {
        [SerializeField] private List<BehaviourConfig> behaviourConfigs = new List<BehaviourConfig>();
        [SerializeField] private List<ColorConfig> colorConfigs = new List<ColorConfig>();
        [SerializeField] private List<ColorOwnerConfig> colorOwnerConfigs = new List<ColorOwnerConfig>();
        [SerializeField] private List<CommonAnimationNewConfig> commonAnimationNewConfigs = new List<CommonAnimationNewConfig>();
        [SerializeField] private List<GradientColorConfig> gradientColorConfigs = new List<GradientColorConfig>();
        [SerializeField] private List<GraphicOutLineConfig> graphicOutLineConfigs = new List<GraphicOutLineConfig>();
        [SerializeField] private List<MultilingualTextConfig> multilingualTextConfigs = new List<MultilingualTextConfig>();
        [SerializeField] private List<RectTransformConfig> rectTransformConfigs = new List<RectTransformConfig>();
        [SerializeField] private List<SequenceAnimationConfig> sequenceAnimationConfigs = new List<SequenceAnimationConfig>();
        [SerializeField] private List<SpriteConfig> spriteConfigs = new List<SpriteConfig>();
        [SerializeField] private List<StringOwnerConfig> stringOwnerConfigs = new List<StringOwnerConfig>();
        [SerializeField] private List<TextConfig> textConfigs = new List<TextConfig>();
        [SerializeField] private List<TextureConfig> textureConfigs = new List<TextureConfig>();

        /// <summary>
        /// 设置主题索引：把该索引的主题应用到持有的每一个配置上
        /// </summary>
        public int ThemeIndex
        {
            set
            {
                // The index is not range-checked here; it goes unchanged to each config's Apply,
                // so keep it below ValidThemeCount to stay within every config's Themes.
                foreach (var config in Configs)
                {
                    config.Apply(value);
                }
            }
        }

        /// <summary>
        /// 每一个配置都能提供的主题数量，即各配置主题数的最小值（没有配置时为 0）
        /// </summary>
        public int ValidThemeCount => Configs.Select(config => config.Count).DefaultIfEmpty(0).Min();

        // 全部配置，每个配置给出它的主题数量和应用方法
        private IEnumerable<(int Count, Action<int> Apply)> Configs =>
            Of(behaviourConfigs).Concat(Of(colorConfigs)).Concat(Of(colorOwnerConfigs))
                .Concat(Of(commonAnimationNewConfigs)).Concat(Of(gradientColorConfigs)).Concat(Of(graphicOutLineConfigs))
                .Concat(Of(multilingualTextConfigs)).Concat(Of(rectTransformConfigs)).Concat(Of(sequenceAnimationConfigs))
                .Concat(Of(spriteConfigs)).Concat(Of(stringOwnerConfigs)).Concat(Of(textConfigs)).Concat(Of(textureConfigs));

        /// <summary>
        /// This turns one typed list into the shared tuple shape, so lists of different generic
        /// types can be concatenated. A null list adds nothing, and a config whose Themes is null
        /// counts as 0 themes, which makes ValidThemeCount 0.
        /// </summary>
        private static IEnumerable<(int Count, Action<int> Apply)> Of<TTheme, TTarget>(
            IEnumerable<IConfig<TTheme, TTarget>> configs) where TTheme : ITheme<TTarget>
        {
            return (configs ?? Enumerable.Empty<IConfig<TTheme, TTarget>>())
                .Select(config => (config.Themes?.Count ?? 0, (Action<int>)config.Apply));
        }
    }
}
