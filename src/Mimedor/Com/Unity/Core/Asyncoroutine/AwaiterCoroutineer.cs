using System.Threading;
using UnityEngine;
using Com.Mimedor.Unity.Core;

namespace Mimedor.Com.Unity.Core.Asyncoroutine
{
    public class AwaiterCoroutineer : XSingleton<AwaiterCoroutineer>
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Install()
        {
            // Made here, on the main thread before any scene loads, so Awake captures that thread's context.
            _ = S;
        }

        protected override void Awake()
        {
            base.Awake();
            // Awake runs on the main thread, so this captures the main thread's context.
            // WaitForMainThread awaits posted from other threads rely on it.
            SynchronizationContext = SynchronizationContext.Current;
        }

        public SynchronizationContext SynchronizationContext { private set; get; }
    }
}
