/*
 * Two states for a flow graph; Ready is 0, so it is the default value.
 */
namespace Mimedor.FlowGraph
{
    public enum RunningState
    {
        Ready,
        Running
    }
}
