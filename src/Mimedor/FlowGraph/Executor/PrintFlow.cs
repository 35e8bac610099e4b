/*
 * Registers a "Print" node with a string Log input and a single Next link. When run, it writes the
 * input's string value to the Unity console and then continues to the node linked as Next.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Mimedor.FlowGraph.Executor
{
    public class PrintFlow : FlowExecutor
    {
        public PrintFlow(FlowContext context, GraphNode node) : base(context, node)
        {
        }

        static FlowExecutor CreatePrint(FlowContext context, GraphNode node)
        {
            return new PrintFlow(context, node);
        }
        public static void Create()
        {
            var node = GraphNode.CreateEmpty("Print");
            node.CreateInput("Log", AssetType.String);
            node.CreateNextLink("Next");
            FlowTypeDefines.AddNodeByType("Print", node, CreatePrint, "FlowControl");
        }

        public override async Task Execute(CancellationToken? token = null, FlowExecutor executor = null)
        {
            // A cancelled token stops the node here, before anything is logged or Next is
            // followed.
            if (token?.IsCancellationRequested ?? false) return;
            Debug.Log(GetValue("Log").stringValue);
            await NextTitle("Next", token);
        }
    }
}
