// Stand-in for Unity's coroutines and yield instructions, run by the frame loop in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal float WakeTime;
        internal Coroutines.Phase WakePhase;
        internal bool Done;
        internal IEnumerator Root => Stack.LastOrDefault();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Stack.Push(routine); }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float _until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                // The wait is measured against realtimeSinceStartup, which this stub advances by
                // the simulated frame time. It therefore ends after simulated seconds rather than
                // wall-clock seconds, unlike Unity.
                if (_until < 0) _until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup + 1e-4f < _until) return true;
                _until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => _predicate();
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal Action Finish;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            if (isDone) return;
            Finish?.Invoke();
            isDone = true;
            completed?.Invoke(this);
        }
    }

    /// <summary>The coroutine scheduler: each coroutine waits on what it last yielded and resumes in the
    /// frame phase that yield calls for.</summary>
    public static class Coroutines
    {
        public enum Phase { FixedUpdate, Update, EndOfFrame }

        static readonly List<Coroutine> _running = new List<Coroutine>();

        internal static void Clear() => _running.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            owner._coroutines.Add(co);
            _running.Add(co);
            Step(co);
            return co;
        }

        /// <summary>As in Unity, a behaviour stops only the coroutines running on it.</summary>
        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co == null || !ReferenceEquals(co.Owner, owner)) return;
            co.Done = true;
            owner._coroutines.Remove(co);
            _running.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in owner._coroutines.ToList()) Stop(owner, co);
        }

        internal static void Resume(Phase phase)
        {
            foreach (var co in _running.ToArray())
            {
                if (co.Done || co.WakePhase != phase) continue;
                if (!Ready(co)) continue;
                Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.Waiting)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= co.WakeTime;
                case Coroutine other: return other.Done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction c: return !KeepWaiting(co, c);
                default: return true;
            }
        }

        /// <summary>Runs the coroutine to its next yield, descending into nested enumerators.</summary>
        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                if (co.Stack.Count == 0) { Finish(co); return; }
                var top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.Done) return;
                if (!more) { co.Stack.Pop(); continue; }
                var y = top.Current;
                co.Waiting = y;
                co.WakePhase = Phase.Update;
                switch (y)
                {
                    case CustomYieldInstruction c:
                        if (!KeepWaiting(co, c)) continue;
                        return;
                    case IEnumerator nested:
                        co.Stack.Push(nested);
                        continue;
                    case WaitForSeconds w: co.WakeTime = Time.time + w.Seconds; return;
                    case WaitForEndOfFrame _: co.WakePhase = Phase.EndOfFrame; return;
                    case WaitForFixedUpdate _: co.WakePhase = Phase.FixedUpdate; return;
                    case Coroutine other: if (other.Done) continue; return;
                    case AsyncOperation op: if (op.isDone) continue; return;
                    default: return;
                }
            }
        }

        /// <summary>A yield that throws ends its coroutine, logged, as in Unity; the others go on.</summary>
        static bool KeepWaiting(Coroutine co, CustomYieldInstruction c)
        {
            try { return c.keepWaiting; }
            catch (Exception e) { Debug.LogException(e); Finish(co); return true; }
        }

        static void Finish(Coroutine co)
        {
            co.Done = true;
            co.Owner._coroutines.Remove(co);
            _running.Remove(co);
        }
    }
}
