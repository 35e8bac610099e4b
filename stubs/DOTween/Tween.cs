// Stand-in for DOTween's core (DG.Tweening): tweens and sequences, advanced each frame by a "[DOTween]" scene object.
// Other DOTween members go in partial files beside this one, built on Tweener (a value moved over time) and Sequence.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract partial class Tween
    {
        public TweenCallback onComplete;
        /// <summary>The object tweened; a destroyed Unity object kills its tweens.</summary>
        internal object Target;
        internal float Duration, Elapsed;
        internal bool Started, Done;

        /// <summary>Called on the tween's first frame (a tweener reads its start value here).</summary>
        internal virtual void Begin() { }
        /// <summary>Puts the tween in its state at this many seconds from its start.</summary>
        internal abstract void Goto(float time);

        /// <summary>One frame of dt seconds: starts on the first, completes at the end of its duration.</summary>
        internal void Step(float dt)
        {
            if (!Started) { Started = true; Begin(); }
            Elapsed += dt;
            if (Elapsed >= Duration - 1e-4f) Elapsed = Duration;
            Goto(Elapsed);
            if (Elapsed >= Duration) Finish(true);
        }

        internal void Finish(bool complete)
        {
            if (Done) return;
            Done = true;
            if (complete) onComplete?.Invoke();
        }
    }

    /// <summary>A value moved from where it is when the tween starts to an end value, linearly.</summary>
    public partial class Tweener : Tween
    {
        readonly Func<Action<float>> _setup;
        Action<float> _apply;

        /// <param name="setup">reads the start value and returns what sets the value at a progress 0..1</param>
        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            Target = target;
            Duration = duration;
            _setup = setup;
        }

        internal override void Begin() => _apply = _setup();
        internal override void Goto(float time) => _apply(Duration > 0f ? time / Duration : 1f);
    }

    /// <summary>Callbacks at points of a timeline made of intervals.</summary>
    public partial class Sequence : Tween
    {
        readonly List<(float at, TweenCallback callback)> _callbacks = new List<(float, TweenCallback)>();
        int _next;

        internal void AddCallback(TweenCallback callback) => _callbacks.Add((Duration, callback));
        internal void AddInterval(float seconds) => Duration += seconds;

        internal override void Goto(float time)
        {
            while (!Done && _next < _callbacks.Count && _callbacks[_next].at <= time + 1e-4f)
                _callbacks[_next++].callback?.Invoke();
        }
    }

    public static partial class DOTween
    {
        public static Sequence Sequence() => DOTweenComponent.Add(new Sequence());
    }

    /// <summary>The scene object that runs the tweens in its Update, from the frame after they are made.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent _instance;
        [NonSerialized] readonly List<Tween> _tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!_instance)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenComponent>();
            }
            _instance._tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t.Done) continue;
                if (t.Target is UnityEngine.Object o && !o) { t.Finish(false); continue; }
                try { t.Step(Time.deltaTime); }
                catch (Exception e) { Debug.LogWarning("DOTween: a tween's callback failed: " + e); t.Finish(false); }
            }
            _tweens.RemoveAll(t => t.Done);
        }
    }
}
