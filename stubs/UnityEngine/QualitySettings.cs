// Stand-in for UnityEngine.QualitySettings: the current quality level.
namespace UnityEngine
{
    public static partial class QualitySettings
    {
        static int _level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => _level = index;

        public static int GetQualityLevel() => _level;
    }
}
