/*
 * Gate that loads the scene named "Null" on entry and does nothing in its other hooks.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using Mimedor.Com.Unity.Core.Asyncoroutine;

namespace Com.Mimedor.Unity.Core
{
    public class NullGate : AppGate
    {
        protected override void OnUpdate(CancellationToken? token = null)
        {
            
        }

        protected override async Task OnEnter(CancellationToken? token = null)
        {
            // Awaitable through the Asyncoroutine GetAwaiter extension: a coroutine on
            // AwaiterCoroutineer yields the AsyncOperation and resumes this method after the load.
            await SceneManager.LoadSceneAsync("Null");
        }

        protected override async Task OnExit(CancellationToken? token = null)
        {
            await Task.CompletedTask;
        }

        protected override async Task OnRunning(CancellationToken? token = null)
        {
            await Task.CompletedTask;
        }
    }
}
