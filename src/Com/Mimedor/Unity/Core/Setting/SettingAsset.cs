using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Mimedor.Unity.Core.Setting
{
    /// <summary>
    /// 保存运行键值对的键值对
    /// 如果需要使用更好的方案请使用 <see cref="SettingAsset.TryCreate(string, string, string)"/> 方法
    /// </summary>
    public class SettingAsset : ScriptableObject
    {
        /// <summary>
        /// this is Key pair
        /// </summary>
        public SettingKey[] Keys;

        /// <summary>
        /// First exact match wins. A null Keys array or an unknown key gives an empty string, never
        /// null.
        /// </summary>
        public string GetValue(string key)
        {
            if (Keys == null)
                return string.Empty;

            foreach (var item in Keys)
            {
                if (item.Key == key)
                {
                    return item.Value;
                }
            }
            return string.Empty;
        }

        /// <summary> 尝试创建一个设置，如果此KEY不存在 可用于复用一些设置</summary>
        /// <param name="key">KEY</param>
        /// <param name="value">默认值</param>
        /// <param name="type">类型</param>
        public void TryCreate(string key,string value ,string type)
        {
            var ret = GetValue(key);
            // A key whose value is empty counts as absent here: the entry GetValue reads takes the
            // default, and only a missing key is appended.
            if (string.IsNullOrEmpty(ret))
            {
                var had = Keys?.FirstOrDefault(item => item.Key == key);
                if (had != null)
                {
                    had.Value = value;
                    return;
                }
                List<SettingKey> keys = new List<SettingKey>();
                if (Keys!=null)
                {
                    keys.AddRange(Keys);
                }

                keys.Add(new SettingKey { Key = key,Value = value,Type = type});
                // A new array is assigned, so references to the old Keys array do not see the
                // added entry.
                Keys = keys.ToArray();
            }
        }
    }
}
