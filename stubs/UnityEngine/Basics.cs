// Stand-in for UnityEngine's Debug, Application, Time, Screen, GUI and the script attributes and enums the project uses.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum RuntimeInitializeLoadType { BeforeSceneLoad = 1 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception, exception?.StackTrace ?? "");

        static void Write(LogType type, object message, string stack = "")
        {
            var text = message is Exception e ? $"{e.GetType().Name}: {e.Message}" : message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            Application.RaiseLog(text, stack, type);
        }
    }

    public static class Application
    {
        static string _dataPath, _persistentDataPath, _streamingAssetsPath, _temporaryCachePath;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        internal static void RaiseLog(string text, string stack, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(text, stack, type);
            if (Engine.IsMainThread) logMessageReceived?.Invoke(text, stack, type);
        }

        /// <summary>The desktop player's unless a test sets it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// These paths can be set in this stub, and an unset one falls back to a folder under the
        /// project root or the temp folder. In Unity these properties are read-only.
        /// </summary>
        public static string dataPath { get => _dataPath ?? Path.Combine(Engine.ProjectRoot, "Assets"); set => _dataPath = value; }
        public static string streamingAssetsPath { get => _streamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); set => _streamingAssetsPath = value; }
        public static string persistentDataPath { get => _persistentDataPath ?? Path.Combine(Engine.ProjectRoot, "persistent"); set => _persistentDataPath = value; }
        public static string temporaryCachePath { get => _temporaryCachePath ?? Path.Combine(Path.GetTempPath(), "unity-cache"); set => _temporaryCachePath = value; }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Advances only by the frame time passed to Advance, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here and start at 1920 by 1080. Unity's are read-only and
        /// report the real screen.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    /// <summary>Immediate-mode GUI: labels drawn in this frame's OnGUI, shown by the screen dump.</summary>
    public static class GUI
    {
        internal static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
        internal static void Clear() => Labels.Clear();
        /// <summary>
        /// Only the text is recorded; the position and style are ignored and nothing is drawn,
        /// unlike Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Labels.Add(text);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
