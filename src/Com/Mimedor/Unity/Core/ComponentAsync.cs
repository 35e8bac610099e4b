/*
 * Lets code hand actions to a MonoBehaviour to run inside its Update on Unity's main loop. Invoke
 * wraps each action in an AsyncCall and puts it on a ConcurrentQueue, so other threads can
 * enqueue. Update dequeues and runs each call, then marks it complete for callers polling
 * IsCompleted.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Com.Mimedor.Unity.Core
{
    public class AsyncCall
    {
        public Action Call;
        public bool IsCompleted { get; private set; }

        public AsyncCall(Action call)
        {
            Call = call;
            IsCompleted = false;
        }

        internal void Complete()
        {
            IsCompleted = true;
        }
    }

    public class ComponentAsync : MonoBehaviour
    {
        readonly ConcurrentQueue<AsyncCall> updateCall = new ConcurrentQueue<AsyncCall>();

        protected virtual void Update()
        {
            // Only the actions queued when Update starts run this frame; any enqueued meanwhile,
            // also by those actions, run next frame.
            if (updateCall.Count == 0) return;
            for (var n = updateCall.Count; n > 0; n--)
            {
                AsyncCall call;
                if (!updateCall.TryDequeue(out call))
                {
                    break;
                }
                // If an action throws, the exception leaves Update: that call is dropped without
                // being marked complete, and the rest wait for the next frame.
                call.Call?.Invoke();
                call.Complete();
            }
        }

        public AsyncCall Invoke(Action call)
        {
            if (call == null)
            {
                throw new NullReferenceException();
            }
            var asyncCall = new AsyncCall(call);
            updateCall.Enqueue(asyncCall);
            return asyncCall;
        }
    }
}
