using System;
using System.IO;
using UnityEngine;

/// <summary>A temporary Unity project folder for the off-device bridge: Application.dataPath inside it, CourseConfig/start.txt
/// naming the section, and the section's config/StaticVideoConfig.json. Disposing puts the paths and platform back.</summary>
sealed class CourseFolder : IDisposable
{
    public readonly string Root = Directory.CreateTempSubdirectory("course").FullName;

    public CourseFolder(string startText = "sec1\n", string videoConfig = "{}")
    {
        Application.dataPath = Path.Combine(Root, "Unity", "Assets");
        Application.persistentDataPath = Path.Combine(Root, "persistent");
        Directory.CreateDirectory(Path.Combine(Section, "config"));
        File.WriteAllText(Path.Combine(Root, "CourseConfig", "start.txt"), startText);
        File.WriteAllText(Path.Combine(Section, "config", "StaticVideoConfig.json"), videoConfig);
    }

    public string Section => Path.Combine(Root, "CourseConfig", "sec1");

    public void Dispose()
    {
        Application.dataPath = null;
        Application.persistentDataPath = null;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Directory.Delete(Root, true);
    }
}
