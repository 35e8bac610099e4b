/*
 * Implements the graph's "Start" node. It is registered at runtime under that title, does no work
 * of its own, and hands control straight to the node linked as "Next".
 */
using System;
using System.Threading.Tasks;
using Mimedor.FlowGraph;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace Mimedor.FlowGraph.Executor
{
	public class EnterFlow : FlowExecutor
	{
		public EnterFlow(FlowContext context, GraphNode node) : base(context, node)
		{

		}

		static FlowExecutor CreateEnter(FlowContext context, GraphNode node)
		{
			return new EnterFlow(context, node);
		}

		public static void Create()
		{
			// Maps the "Start" title to CreateEnter, which builds this executor.
			FlowTypeDefines.LoadForRuntime("Start", CreateEnter);
		}

		public override async Task Execute(System.Threading.CancellationToken? token = null, FlowExecutor executor = null)
		{
			await NextTitle("Next", token);
		}

	}
}
