/*
 * Keeps a list of attached graph runners, created on the first Attach. Attaching the same runner
 * twice adds it twice, and DeAttach before any Attach does nothing.
 */
using System.Collections.Generic;
using Com.Mimedor.Unity.Core;
using UnityEngine;

namespace Mimedor.FlowGraph
{
    public class FlowMachineDebugManager : XSingleton<FlowMachineDebugManager>
    {
        public List<IFlowGraphRunner> Runners;

        public void Attach(IFlowGraphRunner runner)
        {
            if(Runners == null)
                Runners = new List<IFlowGraphRunner>();
            Runners.Add(runner);
        }

        public void DeAttach(IFlowGraphRunner runner)
        {
            Runners?.Remove(runner);
        }
    }
}
