/*
 * Lets a coroutine yield on a Task: Unity polls keepWaiting each frame until the task completes.
 * AsCoroutine wraps a Task or Task<T>, and the generic form exposes the outcome through Result.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Mimedor.Com.Unity.Core.Asyncoroutine
{
    public class TaskYieldInstruction : CustomYieldInstruction
    {
        public Task Task { get; private set; }
        public override bool keepWaiting
        {
            get
            {
                // A faulted task throws its AggregateException out of the coroutine; a cancelled
                // one has no Exception, so the coroutine just stops waiting.
                if (Task.Exception != null)
                {
                    throw Task.Exception;
                }
                else
                {
                    return !Task.IsCompleted;
                }
            }
        }

        public TaskYieldInstruction(Task task)
        {
            this.Task = task ?? throw new System.ArgumentNullException("task");
        }
    }

    public class TaskYieldInstruction<T> : TaskYieldInstruction
    {
        /// <summary>
        /// Hides the base Task property with the typed Task&lt;T&gt;, so Result can be read without
        /// a cast.
        /// </summary>
        Task<T> Task { get; set; }

        public T Result
        {
            get
            {
                return Task.Result;
            }
        }

        public TaskYieldInstruction(Task<T> task) : base(task)
        {
            this.Task = task;
        }
    }

    public static class TaskYieldInstructionExtension
    {
        public static TaskYieldInstruction AsCoroutine(this Task task)
        {
            if (task == null)
            {
                // Null is rejected here with NullReferenceException, before the constructor's
                // ArgumentNullException could apply.
                throw new System.NullReferenceException();
            }
            return new TaskYieldInstruction(task);
        }

        public static TaskYieldInstruction<T> AsCoroutine<T>(this Task<T> task)
        {
            if (task == null)
            {
                throw new System.NullReferenceException();
            }
            return new TaskYieldInstruction<T>(task);
        }
    }
}
