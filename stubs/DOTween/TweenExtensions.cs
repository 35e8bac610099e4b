// Stand-in for DOTween's extension methods on tweens and sequences (DG.Tweening: AppendCallback, AppendInterval, Kill).
namespace DG.Tweening
{
    public static partial class TweenSettingsExtensions
    {
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(callback); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval); return s; }
    }

    public static partial class TweenExtensions
    {
        /// <summary>Stops the tween for good; with complete, it first jumps to its end (callbacks and onComplete run).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.Done) return;
            if (complete) t.Step(t.Duration - t.Elapsed);
            t.Finish(false);
        }
    }
}
