using System.IO;
using UnityEngine;

public static class GlobalVariableUtils
{
    /// <summary>
    /// Ending in a separator so file names can be appended.
    /// </summary>
    public static string ConfigFolderPath => Path.Combine(Application.persistentDataPath, "Config") + Path.DirectorySeparatorChar;
}
