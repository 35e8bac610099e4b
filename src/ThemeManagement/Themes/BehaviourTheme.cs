using System;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// Behaviour 组件主题类
    /// </summary>
    [Serializable]
    public class BehaviourTheme : ITheme<Behaviour>
    {
        // 组件是否启用
        [SerializeField] private bool enabled = true;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(Behaviour target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标组件是否启用
            target.enabled = enabled;
        }
    }
}
