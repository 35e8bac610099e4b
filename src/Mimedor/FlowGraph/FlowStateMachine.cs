/*
 * Runs one GraphNodeAsset by building an executor per node and walking flow links from a start
 * node. The constructor asks the IFlowCreator for each node's executor and initializes it. Start
 * then calls Start on every executor, then Ready on every executor, and then launches the asset's
 * enter node. ActiveTitle follows a flow port from an executor to the next node, and
 * TryToLinkValue fills an executor's input from the output of the node feeding it. _state allows
 * one run at a time: Launch refuses unless the state is Ready, and both the end of a run and Stop
 * set it back to Ready.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mimedor.FlowGraph.Executor;
using UnityEngine;

namespace Mimedor.FlowGraph
{
    public class FlowStateMachine : IFlowGraphRunner
    {
        private readonly GraphNodeAsset  _asset;
        /// <summary>
        /// Keyed by node guid; only nodes for which the creator returned an executor appear here.
        /// </summary>
        private readonly Dictionary<string, FlowExecutor> _executors;
        
        private RunningState _state = RunningState.Ready  ;

        /// <summary>
        /// Never assigned, so it stays null and the _status?. calls do nothing.
        /// </summary>
        private readonly FlowRunningStatus _status;
        
        /// <summary>
        /// Made anew by each Launch; Stop cancels the one belonging to the latest run.
        /// </summary>
        CancellationTokenSource _tokenSource;
        GraphNodeAsset IFlowGraphRunner.FlowAsset => _asset;

        FlowRunningStatus IFlowGraphRunner.Status => _status;

        bool  IFlowGraphRunner.IsRunning => this._state == RunningState.Running;


        public FlowStateMachine(GraphNodeAsset asset, IFlowCreator creator, object userState)
        {
            // Registers the built-in node types unless they are in already, so node types
            // registered after a Refresh keep their creators.
            if (FlowTypeDefines._executor_creator?.ContainsKey("Start") != true) FlowTypeDefines.Refresh();
            _asset = asset;
            _executors = new Dictionary<string, FlowExecutor>();
            // One context is shared by all executors of this machine.
            var ctx = new FlowContext()
            {
                Machine = this,
                UserState = userState
            };
            foreach (var entity in asset.entities)
            {
                var flow = creator.Create(entity,ctx);
                // Nodes whose type has no creator get no executor; running one later logs an error
                // in GetExecutor.
                if (flow != null)
                {
                    flow.Initialize();
                    _executors.Add(entity.guid, flow);
                }
            }
        }

       
        public async void Start()
        {
            foreach (var item in _executors)
            {
                // Every executor gets Start before any gets Ready, so each Ready call comes after
                // all Start calls.
                item.Value.Start();
            }

            foreach (var item in _executors)
            {
                item.Value.Ready();
            }
            // With no argument, Active falls back to the asset's enterEntity.
            Active();
        }

        private FlowExecutor GetExecutor(string uuid)
        {
            if (_executors.TryGetValue(uuid, out var executor))
            {
                return executor;
            }

            Debug.LogError("No found id " + uuid);
            return null;
        }

        private  async Task Run(string guid, CancellationToken? token = null)
        {
           // Throws NullReferenceException when the guid has no executor, because GetExecutor
           // returns null.
           await GetExecutor(guid).Execute(token);
        }

        public FlowExecutor GetLinkExecutor(LinkEdge link)
        {
            if (link.linkType != LinkEdge.LinkType.FlowLink)
            {
                throw new ArgumentException($"Type must be {LinkEdge.LinkType.FlowLink}");
            }

            if (_executors.TryGetValue(link.toId, out var flow))
            {
                return flow;
            }
                        
            throw new Exception("No found " + link.toId + " ");
        }

        private ValueAsset GetLinkValue(LinkEdge link, FlowExecutor flowExecutor = null)
        {
            if (link.linkType != LinkEdge.LinkType.ValueLink)
            {
                throw new ArgumentException($"Type must be {LinkEdge.LinkType.ValueLink}");
            }

            if (!_executors.TryGetValue(link.fromId, out var flow))
            {
                return null;
            }

            // Asks the source executor to produce the output first, passing the executor that
            // wants it, and then reads the named output.
            flow.LinkValue(link.fromTitle,flowExecutor);
            _status?.ActiveLink(link.id);

            if (!flow.TryGetOutValue(link.fromTitle, out var asset))
            {
                return null;
            }

            return asset;
        }

        public bool TryToLinkValue(FlowExecutor flowExecutor, string toTitle, out ValueAsset asset)
        {
            asset = null;
            // Only the first link in the asset's list into this input is used; AddLink keeps at
            // most one value link per input.
            if (!_asset.TryFindLinkWithToIdAndTitle(flowExecutor.Id, toTitle, out var link))
            {
                return false;
            }

            asset = GetLinkValue(link,flowExecutor);
            // False when no link feeds the input, when the source node has no executor, or when it
            // has no output by that title.
            return asset != null;
        }


        /// <summary>
        /// True whenever no run is going on, including before the first Start.
        /// </summary>
        public bool IsComplete => this._state != RunningState.Running;

        public bool IsReady => this._state == RunningState.Ready;

        internal async void Active(string guid = null)
        {
            // Example: Active() with an empty enterEntity returns without running anything, while
            // Active("x") runs node x even when enterEntity is set.
            if (string.IsNullOrEmpty(guid ?? _asset.enterEntity ))
            {
                return;
            }

            await Launch(guid ?? _asset.enterEntity );
        }

        private async Task Launch(string runGuid)
        {
            // Only one run at a time: a second Launch before the first one ends throws.
            if (_state != RunningState.Ready)
            {
                throw new Exception("Is running" );
            }

            _tokenSource = new CancellationTokenSource();
            _state = RunningState.Running;
            _status?.ActiveNode(runGuid);
            
            
            try
            {
                await Run(runGuid,_tokenSource.Token);
            }
            finally
            {
                // Reset after the run ends, also by an exception or cancellation, so the machine
                // can launch again.
                _state = RunningState.Ready;
            }
        }

        public void Stop()
        {
            foreach (var item in _executors)
            {
                item.Value.Stop();
            }
            // Cancels the token passed to the running executor; the state goes to Ready at once
            // rather than waiting for the run to unwind.
            _tokenSource?.Cancel();
            _state = RunningState.Ready;
        }

        internal async Task ActiveTitle(FlowExecutor flowExecutor, string title, CancellationToken? token = null)
        {
            // Follows the flow port named title out of the calling executor; if that port has no
            // link, nothing runs and the call completes.
            var hasLink = _asset.TryFindLinkWithFromIdAndTitle(flowExecutor.Id ,title,out var link);
            if (hasLink)
            {
                var flow = GetLinkExecutor(link);
                _status?.ActiveLink(link.id);
                // The calling executor is passed to the target, and the status stack is popped
                // only after the target finishes.
                await flow.Execute(token,flowExecutor);
                _status?.Pop();
            }
        }
    }
}
