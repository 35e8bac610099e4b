// Stand-in for Addressables' operation handles (UnityEngine.ResourceManagement.AsyncOperations): an operation the
// resource manager's scene object steps once a frame; a handle can be yielded from a coroutine until it is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>The work behind a handle: Step runs once a frame until it returns true (or throws: failed).</summary>
    internal sealed class AsyncOp
    {
        internal Func<AsyncOp, bool> Step;
        internal object Result;
        internal float Percent;
        internal AsyncOperationStatus Status;
        internal bool IsDone;
        internal bool Released;
    }

    public struct AsyncOperationHandle : IEnumerator
    {
        internal readonly AsyncOp Op;
        internal AsyncOperationHandle(AsyncOp op) { Op = op; }

        public bool IsDone => Op != null && Op.IsDone;
        public float PercentComplete => Op?.Percent ?? 0f;

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        internal readonly AsyncOp Op;
        internal AsyncOperationHandle(AsyncOp op) { Op = op; }

        public bool IsValid() => Op != null && !Op.Released;
        public bool IsDone => Op != null && Op.IsDone;
        public AsyncOperationStatus Status => Op?.Status ?? AsyncOperationStatus.None;
        public TObject Result => Op?.Result is TObject r ? r : default;

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.ResourceManagement
{
    using AsyncOperations;

    /// <summary>The scene object that steps the operations in its Update and holds the loaded catalogs.</summary>
    internal sealed class ResourceManagerCallbacks : MonoBehaviour
    {
        static ResourceManagerCallbacks _instance;
        [NonSerialized] readonly List<AsyncOp> _ops = new List<AsyncOp>();
        [NonSerialized] internal readonly List<AddressableAssets.ResourceLocators.ContentCatalog> Catalogs = new List<AddressableAssets.ResourceLocators.ContentCatalog>();

        internal static ResourceManagerCallbacks Instance
        {
            get
            {
                if (!_instance)
                {
                    var go = new GameObject("ResourceManagerCallbacks");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<ResourceManagerCallbacks>();
                }
                return _instance;
            }
        }

        /// <summary>Starts an operation; its first step runs in the next frame's Update.</summary>
        internal static AsyncOp Run(Func<AsyncOp, bool> step)
        {
            var op = new AsyncOp { Step = step };
            Instance._ops.Add(op);
            return op;
        }

        void Update()
        {
            foreach (var op in _ops.ToArray())
            {
                try
                {
                    if (!op.Step(op)) continue;
                    op.Percent = 1f;
                    op.Status = AsyncOperationStatus.Succeeded;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    op.Status = AsyncOperationStatus.Failed;
                }
                op.IsDone = true;
                _ops.Remove(op);
            }
        }
    }
}
