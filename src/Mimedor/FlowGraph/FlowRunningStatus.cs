/*
 * Tracks which nodes and links of a runner's graph are active, for debugging. ActiveNode starts a
 * fresh stack with one node, ActiveLink pushes the target of each flow link taken, and Pop removes
 * the most recent entry, while the three events report each step to listeners. Each flow link
 * taken is also kept as text in a log capped at 100 lines. PrintDebugLog flushes that log to the
 * Unity console, and PrintDebugStack prints the stack without changing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Mimedor.FlowGraph
{
    public class FlowRunningStatus
    {
        public event Action<string> OnActiveLink;
        public event Action<string> OnActiveNode;
        public event Action<string> OnDeActiveNode;
        /// <summary>
        /// When true, each Push prints the whole stack right after adding the node.
        /// </summary>
        public bool PrintOnPush = false;
        
        private readonly IFlowGraphRunner _runner;
        private Stack<string> _stack;
        private LinkedList<string> _logs;
        public FlowRunningStatus(IFlowGraphRunner runner)
        {
            _runner = runner;
            // Gives each link loaded without an id a new one, so that GetLinkById in ActiveLink
            // can find it.
            _runner.FlowAsset.RefreshLinkIdIfEmpty();
        }

        private void Push(string id)
        {
            if(_stack == null)
                _stack = new Stack<string>();
            OnActiveNode?.Invoke(id);
            _stack.Push(id);
            if (PrintOnPush)
            {
                PrintDebugStack();
            }

        }

        public void Pop()
        {
            // With no stack yet, id is null and no event is raised.
            var id = _stack?.Pop();
            if (string.IsNullOrEmpty(id))
                return;
            OnDeActiveNode?.Invoke(id);
        }
        
        private void PushLog(string log)
        {
            if(_logs == null)
                _logs = new LinkedList<string>();
            
            _logs.AddLast(log);
            // Keeps the newest 100 entries: adding the 101st drops the oldest.
            if (_logs.Count > 100)
            {
                _logs.RemoveFirst();
            }
        }
        
        public void ActiveLink(string guid)
        {
            var link = _runner.FlowAsset.GetLinkById(guid);
            if (link == null)
            {
                throw new  KeyNotFoundException( $"link of {guid} not found!"); 
            }
            // Listeners hear of every link, value links included, but only flow links are logged
            // and pushed below.
            OnActiveLink?.Invoke(guid);
            if (link.linkType != LinkEdge.LinkType.FlowLink)
            {
                return;
            }
            
            var from = _runner.FlowAsset.GetNodeById(link.fromId);
            var to= _runner.FlowAsset.GetNodeById(link.toId);
            PushLog($"{from} -> {to} With Port:{link.fromTitle}");
            
            this.Push(link.toId);

        }


        public void ActiveNode(string guid)
        {
            // Starting from a node discards whatever the previous run left on the stack.
            _stack?.Clear();
            Push(guid);
        }

        public void PrintDebugLog()
        {
            if (_logs == null)
                return;
            if (_logs.Count == 0)
                return;
            var sb = new StringBuilder();

            foreach (var log in this._logs)
            {
                sb.AppendLine(log);
            }
            // Emptying the log means each entry is printed only once.
            _logs.Clear();
            Debug.LogWarning(sb.ToString());
        }
        
        public void PrintDebugStack()
        {
            if (_stack == null)
                return;
            // Stack.ToArray lists the top first, so entry 0 is the node pushed most recently.
            var arr = _stack.ToArray();
            var sb = new StringBuilder();
            var i = 0;
            foreach (var id in arr)
            {
                var node = _runner.FlowAsset.GetNodeById(id);
                sb.AppendLine($"{i}:{node}");
                i++;
            }
            
            Debug.LogWarning(sb.ToString());
        }
    }
}
