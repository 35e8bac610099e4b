namespace ThemeManagement.Themes
{
    /// <summary>
    /// 主题接口
    /// </summary>
    /// <typeparam name="TTarget">目标类型参数</typeparam>
    public interface ITheme<TTarget>
    {
        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void Apply(TTarget target);
    }
}
