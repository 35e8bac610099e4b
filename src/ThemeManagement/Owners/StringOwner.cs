using UnityEngine;

namespace ThemeManagement.Owners
{
    /// <summary>
    /// string 持有者类
    /// </summary>
    public class StringOwner : Owner<string>
    {
        // 存储类型为 string 的数据
        [SerializeField] private string @string = default;

        /// <summary>
        /// 获取或设置类型为 string 的数据
        /// </summary>
        public override string Value
        {
            // Value reads and writes the serialized field directly, so applying a theme replaces
            // it.
            get => @string;
            set => @string = value;
        }
    }
}
