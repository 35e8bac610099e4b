/*
 * Class attribute holding Key, Value and Label strings; AllowMultiple lets one class carry several
 * of them.
 */
using System;
using UnityEngine;

namespace Com.Mimedor.Unity.Core.Setting
{
    /// <summary>
    /// AssetSetting Attribute class
    /// 此类用于配置运行时键值对属性生成工具
    /// </summary>
    [AttributeUsage( AttributeTargets.Class ,AllowMultiple = true)]
    public class SettingConfigAttribute : Attribute
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
    }
}
