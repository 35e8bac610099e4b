/*
 * Base for the theme configs: it holds one serialized target and a theme list that each subclass
 * supplies, and applies the theme at a chosen index to that target. Target and Apply are explicit
 * interface members, so callers must reach them through IConfig. Apply checks for a null list, an
 * empty list and an out-of-range index, in that order, before handing the target to the chosen
 * theme's Apply.
 */
using System;
using System.Collections.Generic;
using ThemeManagement.Themes;
using UnityEngine;

namespace ThemeManagement.Configs
{
    /// <summary>
    /// 配置类
    /// </summary>
    /// <typeparam name="TTheme">主题类型参数</typeparam>
    /// <typeparam name="TTarget">目标类型参数</typeparam>
    [Serializable]
    public abstract class Config<TTheme, TTarget> :
        IConfig<TTheme, TTarget> where TTheme : ITheme<TTarget>
    {
        /// <summary>
        /// The one component that every theme in Themes is applied to; it is set in the inspector.
        /// </summary>
        [SerializeField] private TTarget target = default;

        /// <inheritdoc cref="IConfig{TTheme,TTarget}.Themes"/>
        public abstract List<TTheme> Themes { get; }

        /// <inheritdoc cref="IConfig{TTheme,TTarget}.Target"/>
        TTarget IConfig<TTheme, TTarget>.Target => target;

        /// <inheritdoc cref="IConfig{TTheme,TTarget}.Apply(int)"/>
        void IConfig<TTheme, TTarget>.Apply(int index)
        {
            if (Themes == null)
            {
                // 主题集合为 null，就抛无效操作异常
                throw new InvalidOperationException("Themes 为 null，无法应用更改。");
            }

            if (Themes.Count == 0)
            {
                // 主题集合没有任何元素，就抛无效操作异常
                throw new InvalidOperationException("Themes 没有任何元素，无法应用更改。");
            }

            // With three themes, only indices 0 to 2 pass; -1 or 3 throws before any theme runs.
            if (index < 0 || index >= Themes.Count)
            {
                // 特定主题索引越界，抛参数越界异常
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            // 应用指定索引的主题
            Themes[index].Apply(((IConfig<TTheme, TTarget>)this).Target);
        }
    }
}
