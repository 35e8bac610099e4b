/*
 * Serializable theme holding a gradient direction, four edge colours and two flags, copied onto a
 * UiEffect.GradientColor by Apply. Apply throws ArgumentNullException when the target is null or
 * destroyed, since Unity's object-to-bool check is false for both. It then maps its own Direction
 * onto the target's DIRECTION enum, copies the colours and flags, and calls Refresh last so the
 * target rebuilds with all the new values. The direction switch runs before any field is written,
 * so a failure there leaves the target untouched.
 */
using System;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// 渐变颜色主题类
    /// </summary>
    [Serializable]
    public class GradientColorTheme : ITheme<UiEffect.GradientColor>
    {
        /// <summary>
        /// 目标渐变方向
        /// </summary>
        public enum Direction
        {
            /// <summary>
            /// 垂直方向渐变
            /// </summary>
            Vertical,
            /// <summary>
            /// 水平方向渐变
            /// </summary>
            Horizontal,
            /// <summary>
            /// 垂直、水平方向渐变
            /// </summary>
            Both
        }
        // 渐变方向
        [SerializeField] private Direction direction = default;
        // 垂直渐变上侧颜色
        [SerializeField] private Color top = default;
        // 垂直渐变下侧颜色
        [SerializeField] private Color bottom = default;
        // 水平渐变左侧颜色
        [SerializeField] private Color left = default;
        // 水平渐变右侧颜色
        [SerializeField] private Color right = default;
        // 是否受自身颜色影响
        [SerializeField] private bool affectedBySelf = default;
        // 是否给 Alpha 通道添加渐变
        [SerializeField] private bool gradientAlpha = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        public void Apply(UiEffect.GradientColor target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 根据主题的渐变方向设置目标的渐变方向
            switch (direction)
            {
                // 垂直渐变
                case Direction.Vertical:
                    // Each value is mapped by name, so the two enums do not need to be declared in
                    // the same order.
                    target.direction = UiEffect.GradientColor.DIRECTION.Vertical;
                    break;
                // 水平渐变
                case Direction.Horizontal:
                    target.direction = UiEffect.GradientColor.DIRECTION.Horizontal;
                    break;
                // 垂直、水平渐变
                case Direction.Both:
                    target.direction = UiEffect.GradientColor.DIRECTION.Both;
                    break;
                // Reached only by a value outside the three names, such as (Direction)3; the throw
                // happens before any colour is set, so the target keeps its old settings.
                default:
                    // 渐变方向主题有误，抛出参数越界异常
                    throw new ArgumentOutOfRangeException();
            }

            // 设置渐变方法效果的垂直上方颜色
            target.colorTop = top;
            // 设置渐变方法效果的垂直下方颜色
            target.colorBottom = bottom;
            // 设置渐变方法效果的水平左方颜色
            target.colorLeft = left;
            // 设置渐变方法效果的水平右方颜色
            target.colorRight = right;
            // 设置渐变方法效果是否受自身颜色影响
            target.isBeAffectedBySelfColor = affectedBySelf;
            // 设置渐变方法效果是否给 Alpha 通道添加渐变
            target.isGradientAlpha = gradientAlpha;
            // 更新网格
            target.Refresh();
        }
    }
}
