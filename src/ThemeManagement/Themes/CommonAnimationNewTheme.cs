/*
 * It gives a CommonAnimationNew target the four animation lists stored in the theme, after a null
 * check that throws ArgumentNullException. Position, rotation, alpha and scale lists are set
 * together, so a theme always replaces all four at once, never just some of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// CommonAnimationNew 主题类
    /// </summary>
    [Serializable]
    public class CommonAnimationNewTheme : ITheme<CommonAnimationNew>
    {
        // 位移动画集合
        [SerializeField] private List<PointAnimation> pointAnimationList = new List<PointAnimation>();
        // 旋转动画集合
        [SerializeField] private List<AngleAnimation> angleAnimationList = new List<AngleAnimation>();
        // 透明度动画集合
        [SerializeField] private List<AlphaAnimation> alphaAnimationList = new List<AlphaAnimation>();
        // 缩放动画集合
        [SerializeField] private List<ScaleAnimation> scaleAnimationList = new List<ScaleAnimation>();

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(CommonAnimationNew target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标的位移、旋转、透明度、缩放动画集合
            target.pointAnimationList = pointAnimationList;
            // Each list is assigned as the theme holds it, empty or not; nothing is merged with
            // what the target had before.
            target.angleAnimationList = angleAnimationList;
            target.alphaAnimationList = alphaAnimationList;
            target.scaleAnimationList = scaleAnimationList;
        }
    }
}
