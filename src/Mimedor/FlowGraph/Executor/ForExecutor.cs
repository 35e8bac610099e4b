/*
 * Defines and runs a counting loop node. Create builds its template with Begin/End inputs,
 * Body/Completed links and an Index output; Execute runs Body once per index, then follows
 * Completed.
 */
using System.Threading.Tasks;

namespace Mimedor.FlowGraph.Executor
{
	public class ForExecutor : FlowExecutor
	{
		static FlowExecutor CreateFor(FlowContext context, GraphNode node)
		{
			return new ForExecutor(context, node);
		}

		static public void Create()
		{ 
			GraphNode node = GraphNode.CreateEmpty("For");
			node.CreateInput("Begin", AssetType.Int);
			node.CreateInput("End", AssetType.Int);
			node.CreateNextLink("Completed");
			node.CreateNextLink("Body");
			node.CreateOutput("Index", AssetType.Int);
			FlowTypeDefines.AddNodeByType("For", node, CreateFor, "FlowControl");
		}

		ForExecutor(FlowContext context, GraphNode node) : base(context, node)
		{
		}

		public override async Task Execute(System.Threading.CancellationToken? token = null, FlowExecutor executor = null)
		{
			// Both bounds are inclusive and End is reread every pass: Begin 2, End 4 runs Body
			// with Index 2, 3, 4.
			for (int i = GetValue("Begin").intValue; i <= GetValue("End").intValue; i++)
			{
				// Cancelling stops the loop early, yet Completed still runs.
				if (token?.IsCancellationRequested == true)
					break;
				SetValue("Index", i);
				await NextTitle("Body", token);
			}
			await NextTitle("Completed", token);
		}
	}
}
