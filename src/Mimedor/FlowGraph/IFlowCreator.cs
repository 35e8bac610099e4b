/*
 * Builds the executor for one graph node within a given flow context.
 */
using Mimedor.FlowGraph.Executor;

namespace Mimedor.FlowGraph
{
    public interface IFlowCreator
    {
        FlowExecutor Create(GraphNode entity, FlowContext context);
    }
}
