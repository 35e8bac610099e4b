using System.IO;
using UnityEngine;

public static class GlobalVariableUtils
{
    /// <summary>
    /// 本地配置文件夹, ending in a separator so file names can be appended.
    /// </summary>
    public static string ConfigFolderPath => Path.Combine(Application.persistentDataPath, "Config") + Path.DirectorySeparatorChar;
}
