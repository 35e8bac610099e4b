using System;
using UnityEngine;

namespace Com.Mimedor.Unity.Core.Setting
{
    /// <summary>
    /// Key value pair
    /// </summary>
    [Serializable]
    public class SettingKey
    {
        /// <summary>
        /// 此属性隐藏                         
        /// </summary>
        [HideInInspector]
        public string Key;
        /// <summary>
        /// Only Value shows in the Inspector. Key and Type are hidden but still serialized.
        /// </summary>
        public string Value;
        /// <summary>
        /// 此属性隐藏 保留字段
        /// </summary>
        [HideInInspector]
        public string Type;
    }

}
