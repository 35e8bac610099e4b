/*
 * Gate whose behavior comes from delegate fields rather than a subclass. OnEnter finishes at once,
 * OnRunning awaits InvokeEnter and OnExit awaits InvokeExit, each with the caller's token.
 * Exceptions from either are logged with Debug.LogException and not rethrown, so Run and Exit
 * still complete normally.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Com.Mimedor.Unity.Core
{
    public delegate bool TickFunc(object obj);

    public class InvokeGate : AppGate
    {
        public System.Func<CancellationToken?, Task> InvokeEnter;
        public System.Func<CancellationToken?, Task> InvokeExit;
        public TickFunc Tick;

        protected sealed override async Task OnEnter(CancellationToken? token = null)
        {
            await Task.CompletedTask;
        }

        protected sealed override async Task OnRunning(CancellationToken? token = null)
        {
            // An unset delegate lets the run finish immediately; a delegate that returns a null
            // Task throws on await and is logged below.
            if (InvokeEnter == null) return;
            try
            {
                await InvokeEnter(token);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        protected sealed override async Task OnExit(CancellationToken? token = null)
        {
            if (InvokeExit == null) return;
            try
            {
                await InvokeExit?.Invoke(token);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        protected sealed override void OnUpdate(CancellationToken? token = null)
        {

        }
    }
}
