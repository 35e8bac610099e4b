// Stand-in for what a player would see: a text dump of the active hierarchy (each component's DumpInfo) and the GUI labels.
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>The scene object at a hierarchy path such as "Canvas/Panel/Button" (active or not).</summary>
        public static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split('/', 2);
            foreach (var root in SceneRoots().Reverse())
                if (root.name == parts[0])
                {
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        /// <summary>"The screen": the active hierarchy, one object a line, with what its components show.</summary>
        public static string DumpScreen()
        {
            var sb = new StringBuilder();
            foreach (var root in SceneRoots())
                if (root.activeSelf) Dump(sb, root.transform, 0);
            foreach (var label in GUI.Labels) sb.Append("GUI: ").AppendLine(label);
            return sb.ToString();
        }

        static void Dump(StringBuilder sb, Transform t, int depth)
        {
            var info = t.gameObject._components.Where(c => c && (!(c is Behaviour b) || b.enabled)).Select(c => c.DumpInfo()).Where(s => s != null);
            sb.Append(' ', depth * 2).Append(t.name);
            var text = string.Join(" ", info);
            if (text.Length > 0) sb.Append(' ').Append(text);
            sb.AppendLine();
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Dump(sb, child, depth + 1);
        }
    }
}
