/*
 * Registers an "If" flow node with a boolean Condition input and True and False next links, and
 * runs it by following exactly one of them. Create builds the template node and registers CreateIf
 * as its factory under "FlowControl". Execute reads the condition and continues through NextTitle.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mimedor.FlowGraph.Executor
{
    public class IfExecutor : FlowExecutor
    {
        static FlowExecutor CreateIf(FlowContext context, GraphNode node)
        {
            return new IfExecutor(context, node);
        }
        public static void Create()
        {
            var node = GraphNode.CreateEmpty("If");
            node.CreateInput("Condition", AssetType.Boolean);
            node.CreateNextLink("True");
            node.CreateNextLink("False");
            FlowTypeDefines.AddNodeByType("If", node, CreateIf, "FlowControl");
        }
        
        IfExecutor(FlowContext context, GraphNode node) : base(context, node)
        {
        }
        
        public override async Task Execute(CancellationToken? token = null, FlowExecutor executor = null)
        {
            if (token?.IsCancellationRequested ?? false) return;
            // A missing Condition value is treated as false, so the False link runs.
            if (GetValue("Condition")?.boolValue ?? false)
            {
                await NextTitle("True", token);
            }
            else
            {
                await NextTitle("False", token);
            }
        }
    }
}
