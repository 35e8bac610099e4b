/*
 * Bundles a graph node with a title and a group name.
 */
namespace Mimedor.FlowGraph
{
    public struct NodeDefine
    {
        public GraphNode Node;
        public string    Title;
        public string    GroupName;
    }
}
