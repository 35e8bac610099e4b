/*
 * Describes one port or property in a node type definition; LoadForEditor reads its Title, its
 * Type and, for properties, Repeated.
 */
namespace Mimedor.FlowGraph.FlowJson
{
    public class FlowValue
    {
        public int ObjectId;
        public AssetType Type;
        public AssetType TypeForEditor;
        public string Title;
        public bool Repeated;
        public string[] Tags;
        public string Filter = string.Empty;
        public string Group = string.Empty;
        public string OptionField = string.Empty;
    }

}
