using LitJson;
using System;
using System.Linq;

namespace Com.Mimedor.Unity.Core.Utility
{
    /// <summary>
    /// 定义了一些实用的扩展函数
    /// </summary>
    public static class Extends
    {
        /// <summary>
        /// 获取指定键的数据
        /// </summary>
        /// <param name="jsonData">要查询的jsondata</param>
        /// <param name="key">查询键</param>
        /// <returns>第一个数据指示数据是否存在，第二个数据指查询的数据对象</returns>
        public static (bool, JsonData) _(this JsonData jsonData, string key)
        {
            // Arrays, strings and numbers give not-found instead of reaching the key lookup.
            if (!jsonData.IsObject) return (false, null);
            if (jsonData.ContainsKey(key))
            {
                return (true, jsonData[key]);
            }
            else
            {
                return (false, null);
            }
        }

        /// <summary>
        /// 获取指定键的数据并获取字符串
        /// </summary>
        public static string _s(this JsonData data, string key)
        {
            // Returns null for a missing key, so callers can tell it apart from an empty string
            // value.
            var (exist, value) = data._(key);
            if (!exist) return null;
            return value.ToString();
        }

        /// <summary>
        /// 获取首个成员
        /// </summary>
        public static (bool,JsonData) _0(this JsonData jsonData)
        {
            // An empty array or object gives (false, null). Otherwise index 0 gives the first
            // element or member.
            if (jsonData.Count <= 0) return (false,null);
            return (true,jsonData[0]);
        }

        /// <summary>
        /// 获取指定键的数据，不给键时获取首个成员
        /// </summary>
        public static (bool, JsonData) TryGetKey(this JsonData jsonData, string key = null)
        {
            // Without a key it is _0, with one it is _, so a miss gives (false, null) either way.
            return key == null ? jsonData._0() : jsonData._(key);
        }

        /// <summary>
        /// 检查josn中是否含有键
        /// </summary>
        public static bool ContainsKey(this JsonData jsonData ,string key)
        {
            // Linear scan over the key collection.
            return jsonData.Keys.Contains(key);
        }

        /// <summary>
        /// Like _s, but re-serialises the value as JSON text, so nested objects and arrays keep
        /// their structure.
        /// </summary>
        public static string _json(this JsonData data, string key)
        {
            var (exist, value) = data._(key);
            if (!exist) return null;
            return value.ToJson();
        }
    }
}
