using UnityEngine;

namespace ThemeManagement.Owners
{
    /// <summary>
    /// Color 持有者类
    /// </summary>
    public class ColorOwner : Owner<Color>
    {
        // 存储类型为 Color 的数据
        [SerializeField] private Color color = default;

        // 注释说明
        [SerializeField]
        private string description = "描述（这个值不影响逻辑）";

        /// <summary>
        /// 获取或设置类型为 Color 的数据
        /// </summary>
        public override Color Value
        {
            // Value reads and writes the serialized color directly; no code ever reads
            // description.
            get => color;
            set => color = value;
        }
    }
}
