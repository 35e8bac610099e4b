using System.Collections.Generic;
using ThemeManagement.Themes;

namespace ThemeManagement.Configs
{
    /// <summary>
    /// 配置接口
    /// </summary>
    /// <typeparam name="TTheme">主题类型参数</typeparam>
    /// <typeparam name="TTarget">目标类型参数</typeparam>
    public interface IConfig<TTheme, TTarget> where TTheme : ITheme<TTarget>
    {
        /// <summary>
        /// 应用的主题集合
        /// </summary>
        List<TTheme> Themes { get; }

        /// <summary>
        /// 被应用主题的目标
        /// </summary>
        TTarget Target { get; }

        /// <summary>
        /// 把指定索引的主题应用到目标上
        /// </summary>
        /// <param name="index">主题索引</param>
        void Apply(int index);
    }
}
