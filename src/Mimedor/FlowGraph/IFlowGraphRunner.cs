/*
 * Read-only view of a flow graph runner: its graph asset and current status.
 */
namespace Mimedor.FlowGraph
{
    public interface IFlowGraphRunner
    {
        GraphNodeAsset FlowAsset { get; }
        FlowRunningStatus Status { get; }
        bool              IsRunning { get; } //等价于 status==FlowRunningStatus.Running
    }
}
