/*
 * Registers a "While" node with a boolean Condition input and Body and Completed links, and
 * repeatedly runs the Body link while the condition holds. Execute fetches Condition again through
 * GetValue before every pass and awaits each Body run before the next check.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Mimedor.FlowGraph.Executor
{
    public class WhileExecutor : FlowExecutor
    {
        static FlowExecutor CreateWhile(FlowContext context, GraphNode node)
        {
            return new WhileExecutor(context, node);
        }
        
        public static void Create()
        {
            var node = GraphNode.CreateEmpty("While");
            node.CreateInput("Condition", AssetType.Boolean);
            node.CreateNextLink("Body");
            node.CreateNextLink("Completed");
            FlowTypeDefines.AddNodeByType("While", node, CreateWhile, "FlowControl");
        }

        WhileExecutor(FlowContext context, GraphNode node) : base(context, node)
        {
        }

        public override async Task Execute(CancellationToken? token = null, FlowExecutor executor = null)
        {
            while (GetValue("Condition")?.boolValue ?? false)
            {
                // Cancellation only breaks the loop, so the code still falls through to the
                // Completed link, which gets the same token.
                if (token?.IsCancellationRequested ?? false) break;
                await NextTitle("Body", token);
            }
            await NextTitle("Completed", token);
        }
    }
}
