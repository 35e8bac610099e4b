using UnityEngine;

namespace Com.Mimedor.Unity.Core.Setting
{
    /// <summary>
    /// 配置文件管理
    /// To use in the first
    /// </summary>
    public class SettingManager : XSingleton<SettingManager>
    {
        const string PATH = "Setting";

		/// <summary>
		/// some like key value pair stored info
		/// </summary>
		public SettingAsset asset;
        protected override void Awake()
        {
            base.Awake();
            // Loads an asset named Setting from any Resources folder. The result is null if none
            // exists, and then GetValue returns null.
            asset = Resources.Load<SettingAsset>(PATH);
            if (asset==null)
            {
                Debug.LogError("No setting Config Tools/Setting create one!");
            }
        }

        /// <summary>
        /// 获取设置对象中的值 <see cref="SettingManager.asset"/>
        /// </summary>
        public string GetValue(string key)
        {
            // Null means no asset was loaded. An empty string means the asset has no value for the
            // key.
            return asset?.GetValue(key);
        }
    }
}
