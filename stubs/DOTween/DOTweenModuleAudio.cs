// Stand-in for DOTween's audio shortcuts (DG.Tweening: AudioSource.DOFade).
using UnityEngine;

namespace DG.Tweening
{
    public static partial class DOTweenModuleAudio
    {
        /// <summary>Moves the source's volume to endValue over duration seconds.</summary>
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
            => DOTweenComponent.Add(new Tweener(target, duration, () =>
            {
                float from = target.volume;
                return p => target.volume = from + (endValue - from) * p;
            }));
    }
}
