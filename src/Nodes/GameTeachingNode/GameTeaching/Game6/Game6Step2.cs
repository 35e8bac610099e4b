/*
 * Plays the Game6_2 clip when the step starts, then waits the clip's length plus half a second
 * before calling the base step's Next.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Nodes.GameTeachingNode.GameTeaching.Game6
{
    public class Game6Step2 : BaseTeachingStep
    {
        private void Start()
        {
            //音效
            var au = AudioManager.Instance.PlayTempSound("Game6_2", "Prefab/GameTeaching/Game6");
            // The extra 0.5 s is a pause after the voice ends; a 1 s clip calls Next at 1.5 s.
            StartCoroutine(PlayMusicStop(au.clip.length + 0.5f, () =>
            {
                Next();
            }));
        }

        /// <summary>
        /// Waits the given seconds, then invokes the callback if one was given.
        /// </summary>
        private IEnumerator PlayMusicStop(float time, UnityAction callback)
        {
            yield return new WaitForSeconds(time);
            callback?.Invoke();
        }
    }
}
