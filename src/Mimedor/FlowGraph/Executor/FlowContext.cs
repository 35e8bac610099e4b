/*
 * Carries the owning state machine and the caller's own state to each executor the creator builds.
 */
namespace Mimedor.FlowGraph.Executor
{
    public  class FlowContext
    {
        public FlowStateMachine Machine { get; set; }
        public object UserState { get; set; }
    }
}
