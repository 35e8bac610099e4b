using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Com.Mimedor.Unity.Core;

namespace Mimedor.Com.Unity.Core.Asyncoroutine
{
    /// <summary>
    /// Makes a Unity yield instruction awaitable. It yields the instruction from a coroutine on the
    /// AwaiterCoroutineer singleton and resumes the awaiting code from that coroutine, on the main
    /// thread.
    /// </summary>
    public class AwaiterCoroutine<TInstruction> : INotifyCompletion
    {
        Action _continuation;
        bool _isCompleted = false;

        /// <summary>
        /// Instruction of the Coroutine.
        /// </summary>
        public TInstruction Instruction { get; protected set; }

        /// <summary>
        /// Coroutine object that awaiting.
        /// </summary>
        public Coroutine Coroutine { get; private set; }

        /// <summary>
        /// True once the coroutine has run past the instruction, which may not be exactly when the Coroutine finished.
        /// </summary>
        public bool IsCompleted
        {
            protected set
            {
                // Setting true runs the stored continuation once and then drops it, so completing
                // again never resumes the awaiter twice.
                _isCompleted = value;
                if (value && _continuation != null)
                {
                    _continuation();
                    _continuation = null;
                }
            }
            get
            {

                return _isCompleted;
            }
        }

        /// <summary>
        /// Empty constructor, forward awaiter Creator you can derive your own Awaiter from this and create awaier some other ways.
        /// </summary>
        public AwaiterCoroutine() { }

        /// <summary>
        /// Constructor with Instruction, this way not reqire create awaiter from helper class.
        /// </summary>
        public AwaiterCoroutine(TInstruction instruction)
        {
            // The coroutine starts here, when GetAwaiter is called, not when the caller actually
            // awaits.
            ProcessCoroutine(instruction);
        }

        void ProcessCoroutine(TInstruction instruction)
        {
            // save to field.
            Instruction = instruction;
            // start Coroutine and saving it to field
            //  dont define instruction outsize of its coroutine. in future instruction can be yield from internal Coroutines.
            Coroutine = XSingleton<AwaiterCoroutineer>.S.StartCoroutine(StartCoroutine());
        }

        /// <summary>
        /// Completion comes after the instruction is done. An IEnumerator or Coroutine is run by
        /// Unity to its end first.
        /// </summary>
        protected virtual IEnumerator StartCoroutine()
        {
            yield return Instruction;
            IsCompleted = true;
        }

        /// <summary>
        /// Called by compiler generated code when complete awaiting.
        /// </summary>
        /// <returns>Instruction</returns>
        public TInstruction GetResult()
        {
            // Returns the instruction itself, so an AsyncOperation or similar can be inspected
            // after the await.
            return Instruction;
        }

        void INotifyCompletion.OnCompleted(Action continuation)
        {
            OnCompleted(continuation);
        }

        /// <summary>
        /// Only one continuation is kept. A later registration replaces the earlier one.
        /// </summary>
        protected virtual void OnCompleted(Action continuation)
        {
            _continuation = continuation;
        }
    }

    /// <summary>
    /// Uses the parameterless base constructor, so no coroutine is started. Completion is decided
    /// only when a continuation is registered.
    /// </summary>
    public class AwaiterCoroutineWaitForMainThread : AwaiterCoroutine<WaitForMainThread>
    {
        public AwaiterCoroutineWaitForMainThread()
        {
            this.Instruction = default(WaitForMainThread); // none
        }

        protected override IEnumerator StartCoroutine()
        {
            yield break;
        }

        protected override void OnCompleted(Action continuation)
        {
            base.OnCompleted(continuation);

            // call immediately if MainThread.
            if (System.Threading.SynchronizationContext.Current != null)
            {
                // complete immediately!
                IsCompleted = true;
            }
            else
            {
                // Otherwise the continuation is posted to the context captured in
                // AwaiterCoroutineer.Awake, so it runs on the main thread.
                XSingleton<AwaiterCoroutineer>.S.SynchronizationContext.Post(_ =>
                {
                    IsCompleted = true;
                }, null);
            }
        }
    }

    /// <summary>
    /// Each GetAwaiter call creates a new awaiter and, except for WaitForMainThread, starts a new
    /// coroutine on the singleton.
    /// </summary>
    public static class AwaiterCoroutineExtension
    {
        public static AwaiterCoroutine<IEnumerator> GetAwaiter(this IEnumerator coroutine)
        {
            return new AwaiterCoroutine<IEnumerator>(coroutine);
        }

        public static AwaiterCoroutine<WaitForNextFrame> GetAwaiter(this WaitForNextFrame waitForNextFrame)
        {
            return new AwaiterCoroutine<WaitForNextFrame>(waitForNextFrame);
        }

        public static AwaiterCoroutine<WaitForSeconds> GetAwaiter(this WaitForSeconds waitForSeconds)
        {
            return new AwaiterCoroutine<WaitForSeconds>(waitForSeconds);
        }

        public static AwaiterCoroutine<WaitForSecondsRealtime> GetAwaiter(this WaitForSecondsRealtime waitForSecondsRealtime)
        {
            return new AwaiterCoroutine<WaitForSecondsRealtime>(waitForSecondsRealtime);
        }

        public static AwaiterCoroutine<WaitForEndOfFrame> GetAwaiter(this WaitForEndOfFrame waitForEndOfFrame)
        {
            return new AwaiterCoroutine<WaitForEndOfFrame>(waitForEndOfFrame);
        }

        public static AwaiterCoroutine<WaitForFixedUpdate> GetAwaiter(this WaitForFixedUpdate waitForFixedUpdate)
        {
            return new AwaiterCoroutine<WaitForFixedUpdate>(waitForFixedUpdate);
        }

        public static AwaiterCoroutine<WaitUntil> GetAwaiter(this WaitUntil waitUntil)
        {
            return new AwaiterCoroutine<WaitUntil>(waitUntil);
        }
        public static AwaiterCoroutine<WaitWhile> GetAwaiter(this WaitWhile waitWhile)
        {
            return new AwaiterCoroutine<WaitWhile>(waitWhile);
        }

        public static AwaiterCoroutine<AsyncOperation> GetAwaiter(this AsyncOperation asyncOperation)
        {
            return new AwaiterCoroutine<AsyncOperation>(asyncOperation);
        }

        public static AwaiterCoroutine<Coroutine> GetAwaiter(this Coroutine coroutine)
        {
            return new AwaiterCoroutine<Coroutine>(coroutine);
        }

        public static AwaiterCoroutine<CustomYieldInstruction> GetAwaiter(this CustomYieldInstruction customYieldInstruction)
        {
            return new AwaiterCoroutine<CustomYieldInstruction>(customYieldInstruction);
        }

        /// <summary>
        /// The passed value is ignored; all WaitForMainThread awaits behave the same.
        /// </summary>
        public static AwaiterCoroutineWaitForMainThread GetAwaiter(this WaitForMainThread waitForMainThread)
        {
            return new AwaiterCoroutineWaitForMainThread();
        }
    }
}
