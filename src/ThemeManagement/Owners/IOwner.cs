using ThemeManagement.Configs;

namespace ThemeManagement.Owners
{
    /// <summary>
    /// 持有者接口
    /// 目前有 :
    /// <see cref="ColorOwner"/>
    /// <see cref="StringOwner"/>
    /// </summary>
    /// <typeparam name="TValue">类型参数</typeparam>
    public interface IOwner<TValue>
    {
        /// <summary>
        /// 获取或设置目标值
        /// 可用于主题的配置获取
        /// <seealso cref="ColorOwnerConfig"/>
        /// <seealso cref="IConfig{TTheme,TTarget}"/>
        /// </summary>
        TValue Value { get; set; }
    }
}
