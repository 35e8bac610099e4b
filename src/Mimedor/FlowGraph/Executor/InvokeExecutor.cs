/*
 * Runs a graph node whose behaviour comes entirely from delegates passed in at construction. Each
 * lifecycle hook forwards to its matching delegate together with UserState. Callbacks ask for
 * follow-on flows through ActiveNext or ActiveAll, which only queue output titles. Execute later
 * activates the queued titles in order. Execute repeats once per frame: it drains the queue, calls
 * OnTick, and leaves after draining once more when OnTick returns true. When OnTick is null,
 * Execute returns at once and queued titles stay unprocessed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Mimedor.Com.Unity.Core.Asyncoroutine;
using UnityEngine;

namespace Mimedor.FlowGraph.Executor
{
    /// <summary>
    /// 代码编写型流程图执行器
    /// </summary>
    public class InvokeExecutor : FlowExecutor
    {
        public                                          Action<object>               OnStop;
        public                                          Action<object>               OnStart;
        public                                          Action<object>               OnAfterStart;
        public                                          Action<object, string, FlowExecutor>     OnLinkedValue;
        public                                          Func<object,FlowExecutor,bool>          OnTick;
        public                                          object                       UserState;
        /// <summary>
        /// Output titles waiting to be activated, oldest first; created on first use.
        /// </summary>
        private                                         Queue<string>                _queue;
        private                                         WaitForEndOfFrame _waitForEndOfFrame;

        public InvokeExecutor(FlowContext context, GraphNode node,
            Action<object> onStart, Action<object> onAfterStart, Action<object,string,FlowExecutor> onLinkedValue,
            Func<object,FlowExecutor,bool> onTick,  Action<object> onStop,
            object userState) : base(context, node)
        {
            OnLinkedValue = onLinkedValue;
            OnStart       = onStart;
            OnTick        = onTick;
            OnStop        = onStop;
            OnAfterStart  = onAfterStart;
            UserState     = userState;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Clearing the queue here drops any titles left pending from an earlier run.
            _queue = null;
        }

        public override void LinkValue(string title, FlowExecutor flowExecutor = null)
        {
            base.LinkValue(title, flowExecutor);
            OnLinkedValue?.Invoke(UserState, title,flowExecutor);
        }

        public override void Start()
        {
            base.Start();
            OnStart?.Invoke(UserState);
        }

        public override void Ready()
        {
            base.Ready();
            OnAfterStart?.Invoke(UserState);
        }

        /// <summary>
        /// 激活下一个节点
        /// </summary>
        /// <param name="title">输出端口标题</param>
        /// <returns></returns>
        public bool ActiveNext(string title)
        {
            // Only enqueues; activation happens later in Execute, when the queue is drained.
            _queue ??= new Queue<string>();
            _queue.Enqueue(title);
            return true;
        }

        /// <summary>
        /// 激活所有输出节点
        /// </summary>
        /// <returns></returns>
        public bool ActiveAll()
        {
            
            // Queues every entry of the node's nextFlows in list order, so they later fire in that
            // same order.
            foreach (var title in Node.nextFlows)
            {
                if (!ActiveNext(title))
                {
                    return false;
                }
            }

            return true;
        }
        
        async Task TryActiveNext(CancellationToken? token = null)
        {
            // A queue that is null or empty returns without awaiting anything.
            if (_queue is not {Count: > 0})
            {
                return;
            }

            while (_queue.Count > 0)
            {
                // On cancellation the remaining titles stay queued rather than being discarded.
                if (token is {IsCancellationRequested: true})
                {
                    break;
                }
                // Each activation is awaited before the next one is dequeued, so queued flows run
                // one after another, not in parallel.
                await NextTitle(_queue.Dequeue(), token);
            }
        }
        public override async Task Execute(CancellationToken? token = null,FlowExecutor executor = null)
        {
            if (OnTick != null)
            {
                // With a null token, only OnTick returning true ends the loop.
                while (token is not {IsCancellationRequested: true})
                {
                    // Fires titles queued since the previous pass, for example by the start
                    // callbacks or by the last tick.
                    await TryActiveNext(token);
                    if (OnTick(UserState,executor))
                    {
                        //发生跳转
                        await TryActiveNext(token);
                        break;
                    }
                    // One instance is reused across passes; awaiting it pauses until the end of
                    // the frame, so OnTick runs at most once per frame.
                    _waitForEndOfFrame ??= new WaitForEndOfFrame();
                    await _waitForEndOfFrame;
                }
    
            }
        }

       

        public override void Stop()
        {
            base.Stop();
            OnStop?.Invoke(UserState);
        }
    }
}
