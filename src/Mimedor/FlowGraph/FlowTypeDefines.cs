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
        /// Clears both registries and registers the built-in node types again, so custom types
        /// registered earlier must be registered again after it.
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

            // Registers with a null creator; LoadForRuntime can replace it, and until then
            // InvokeFlowCreator uses its own creators for this type.
            AddNodeByType(flow.FlowType, node, null,group);
        }

        /// <summary>
        /// 用于运行时执行
        /// </summary>
        public static void LoadForRuntime(string type, Func<FlowContext,GraphNode,FlowExecutor> creator)
        {
            // Throws when the registry is still null; replaces a creator registered earlier for
            // the type, such as the null one of LoadForEditor.
            _executor_creator[type] = creator;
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
