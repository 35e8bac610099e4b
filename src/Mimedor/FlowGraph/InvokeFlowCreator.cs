/*
 * Turns a graph node into a runnable executor by looking up a creator delegate by the node's type
 * string and calling it with the context and node. The shared FlowTypeDefines table is consulted
 * unless disabled, then a locally built table; a type found in neither logs an error and yields
 * null.
 */
using System;
using System.Collections.Generic;
using Mimedor.FlowGraph.Executor;
using UnityEngine;

namespace Mimedor.FlowGraph
{
    /// <summary>
    /// Chooses executors from the global registry first, then from types added locally.
    /// </summary>
    public class InvokeFlowCreator : IFlowCreator
    {
        /// <summary>
        /// Built on the first AddCreator call, so it stays null when nothing was added; Create
        /// checks for that.
        /// </summary>
        private Dictionary<string, Func<FlowContext,GraphNode, FlowExecutor>> _creators;

        private bool IgnoreDefault { get; set; }
        
        public InvokeFlowCreator(bool ignoreDefault= false)
        {
            this.IgnoreDefault = ignoreDefault;
        }

        public FlowExecutor Create(GraphNode entity, FlowContext context)
        {
            // With ignoreDefault set, only creators added through AddCreator are used.
            if (IgnoreDefault == false && FlowTypeDefines._executor_creator != null )
            {
                // A global entry mapped to null is skipped, letting a local creator apply;
                // otherwise a global creator wins over a local one for the same type.
                if (FlowTypeDefines._executor_creator.TryGetValue(entity.nodeType, out var defaultCreator) && defaultCreator != null)
                {
                    return defaultCreator(context,entity);
                }
            }
            
            if (_creators != null && _creators.TryGetValue(entity.nodeType, out var creator))
            {
                return creator(context,entity);
            }


            Debug.LogError("not support " + entity.nodeType);
            // An unsupported type reaches the caller as null, not as an exception.
            return null;
        }

        public void AddCreator(string type, Func<FlowContext,GraphNode, FlowExecutor> creator)
        {
            if (_creators == null)
            {
                _creators = new Dictionary<string, Func<FlowContext,GraphNode, FlowExecutor>>();
            }

            // Dictionary.Add throws on a duplicate type.
            _creators.Add(type,creator);
        }
    }
}
