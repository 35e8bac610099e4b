/*
 * Base for a scene-flow unit with enter, run, exit and per-frame hooks that subclasses implement.
 * The static Enter, Run and Exit helpers just await the matching hook on the given gate and pass
 * the token through, so any order between them is left to the caller. Each instance owns its own
 * CancellationTokenSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading;
using System.Threading.Tasks;

namespace Com.Mimedor.Unity.Core
{
    public abstract partial class AppGate : ComponentAsync
    {
        /// <summary>
        /// Called once per frame by Update below, with no token, after the queued ComponentAsync
        /// actions have run.
        /// </summary>
        protected abstract void OnUpdate(CancellationToken? token=null);
        /// <summary>
        /// 此方法调用完成表示已经进入到这个Gate中
        /// </summary>
        protected abstract Task OnEnter(CancellationToken? token = null);
        /// <summary>
        /// 此方法调用完成表示已经离开这个Gate中
        /// </summary>
        protected abstract Task OnExit(CancellationToken? token = null);
        /// <summary>
        /// 此方法调用完成表示 Gate生命周期已经结束
        /// </summary>
        protected abstract Task OnRunning(CancellationToken? token = null);
    }

    public abstract partial class AppGate : ComponentAsync
    {
        public string GateName = "AppGate";

        public CancellationTokenSource TokenSource { get; } = new CancellationTokenSource();

        /// <summary> 退出当前Gate 重载参数CancellationToken  <see cref="CancellationToken.None"/> </summary>
        public static async Task Exit(AppGate gate, CancellationToken? token = null)
        {
            await gate.OnExit(token);
        }

        public static async Task Enter(AppGate gate,CancellationToken? token = null)
        {
            await gate.OnEnter(token);
        }
        /// <summary> 调用此方法会 调用<see cref="AppGate.OnRunning(CancellationToken?)"/> </summary>
        public static async Task Run(AppGate gate, CancellationToken? token = null)
        {
            await gate.OnRunning(token);
        }

        protected override void Update()
        {
            // Runs the queued Invoke actions first, so OnUpdate sees their effects in the same
            // frame.
            base.Update();
            OnUpdate();
        }
    }
}
