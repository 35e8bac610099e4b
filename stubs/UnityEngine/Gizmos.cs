// Stand-in for UnityEngine.Gizmos: editor scene-view drawing; with no scene view here, lines are not drawn.
namespace UnityEngine
{
    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
