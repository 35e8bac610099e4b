using System;
using UnityEngine;

namespace ThemeManagement.Themes
{
    /// <summary>
    /// RectTransform 主题类
    /// </summary>
    [Serializable]
    public sealed class RectTransformTheme : ITheme<RectTransform>
    {
        // 目标局部缩放值
        [SerializeField] private Vector3 scale = Vector3.one;
        // 目标局部旋转值
        [SerializeField] private Quaternion rotation = Quaternion.identity;
        // anchorMin(质心最小点)局部坐标
        [SerializeField] private Vector2 anchorMin = default;
        // anchorMax(质心最大点)局部坐标
        [SerializeField] private Vector2 anchorMax = default;
        // offsetMin(偏移最小点)局部坐标
        [SerializeField] private Vector2 offsetMin = default;
        // offsetMax(偏移最大点)局部坐标
        [SerializeField] private Vector2 offsetMax = default;

        /// <summary>
        /// 应用当前主题
        /// </summary>
        /// <param name="target">被应用主题的目标</param>
        void ITheme<RectTransform>.Apply(RectTransform target)
        {
            // 如果目标为空
            if (!target)
            {
                // 就抛出空引用异常
                throw new ArgumentNullException(nameof(target));
            }

            // 设置目标局部缩放值
            target.localScale = scale;
            // 设置目标局部旋转值
            target.localRotation = rotation;
            // 设置目标 anchorMin(质心最小点)局部坐标
            target.anchorMin = anchorMin;
            // 设置目标 anchorMax(质心最大点)局部坐标
            target.anchorMax = anchorMax;
            // 设置目标 offsetMin(偏移最小点)局部坐标
            target.offsetMin = offsetMin;
            // 设置目标 offsetMax(偏移最大点)局部坐标
            target.offsetMax = offsetMax;
        }
    }
}
