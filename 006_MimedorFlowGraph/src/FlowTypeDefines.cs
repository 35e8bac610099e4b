using UnityEngine;
using Mimedor.FlowGraph.FlowJson;
using System.Collections.Generic;
using Mimedor.FlowGraph.Executor;
using System;


namespace Mimedor.FlowGraph
{
    /// <summary>
    /// Static registries of node definitions and executor creators, shared by every machine.
    /// </summary>
    public class FlowTypeDefines
    {
        private static Dictionary<string, NodeDefine> _nodes;
        public static Dictionary<string, Func<FlowContext,GraphNode, FlowExecutor>> _executor_creator;

        public static Dictionary<string, NodeDefine> GetAllNodes => _nodes;

        /// <summary>
        /// Clears both registries, so custom types registered earlier must be registered again
        /// after each machine is constructed.
        /// </summary>
        public static void Refresh()
        {
            _nodes = null;
            _executor_creator = null;
            LoadBaseFlow();
        }
            
        private static void LoadBaseFlow()
        {
            IfExecutor.Create();
            ForExecutor.Create();
            WhileExecutor.Create();
            EnterFlow.Create();
            PrintFlow.Create();
        }

        /// <summary>
        /// 用于编辑器读取定义文件
        /// </summary>
        public static void LoadForEditor(string group, FlowEntity flow)
        {
            var node = GraphNode.CreateEmpty(flow.FlowType);
         

            foreach (var input in flow.Input)
            {
                node.CreateInput(input.Title, input.Type);
            }
            
            foreach (var output in flow.Output)
            {
                node.CreateOutput(output.Title,output.Type);
            }

            foreach (var next in flow.Next)
            {
                node.CreateNextLink(next);
            }

            foreach (var property in flow.Properties)
            {
                node.CreateProperty(property.Title, property.Type, property.Repeated);
            }

            // Registers with a null creator, so InvokeFlowCreator would call null for this type
            // unless a creator replaces it.
            AddNodeByType(flow.FlowType, node, null,group);
        }

        /// <summary>
        /// 用于运行时执行
        /// </summary>
        public static void LoadForRuntime(string type, Func<FlowContext,GraphNode,FlowExecutor> creator)
        {
            // Throws when the registry is still null or the type is already registered.
            _executor_creator.Add(type, creator);
        }

        public static void AddNodeByType(string title, GraphNode node, Func<FlowContext,GraphNode, FlowExecutor> creator, string groupName = "FlowControl")
        {
            if (_nodes == null)
            {
                _nodes = new Dictionary<string, NodeDefine>();
            }

            if (_executor_creator == null)
            {
                _executor_creator = new Dictionary<string, Func<FlowContext,GraphNode, FlowExecutor>>();
            }

            // Each node type may register only once per Refresh.
            if (_nodes.TryGetValue(node.nodeType, out var v))
            {
                throw new Exception(node.nodeType + " had loaded");
            }
            
            _nodes.Add(node.nodeType, new NodeDefine() { Title = title, Node = node,GroupName = groupName });
            _executor_creator.Add(node.nodeType,creator);

        }
    }
}
