using System.IO;
using UnityEngine;

public static class GlobalVariableUtils
{
    /// <summary>
    /// The local config folder, ending in a separator so file names can be appended.
    /// </summary>
    public static string ConfigFolderPath => Path.Combine(Application.persistentDataPath, "Config") + Path.DirectorySeparatorChar;
}
