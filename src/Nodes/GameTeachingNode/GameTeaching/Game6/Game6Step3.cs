/*
 * Plays the Game6_3 clip and starts two timelines at once: a fixed one that swaps One for Three at
 * 2 s and hides Three at 4 s, and one that waits for the clip to end. When the clip ends, One is
 * shown, Item becomes clickable, the finger hint appears and commonCa plays. Clicking Item
 * activates ScaleCommon's object, and Next is called when ScaleCommon's last animation ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Nodes.GameTeachingNode.GameTeaching.Game6
{
    public class Game6Step3 : BaseTeachingStep
    {
        public CommonAnimation commonCa;
        public GameObject Item;
        public CommonAnimationNew ScaleCommon;
        public GameObject One;
        public GameObject Three;
        public GameObject Finger;

        private void Start()
        {
            //音效
            var au = AudioManager.Instance.PlayTempSound("Game6_3", "Prefab/GameTeaching/Game6");
            // This timer runs alongside the clip timer, not after it; with a 3 s clip, One is
            // re-shown at 3 s while Three stays visible until 4 s.
            StartCoroutine(Delay(2, () =>
            {
                One.SetActive(false);
                Three.SetActive(true);
                StartCoroutine(Delay(2, () =>
                {
                    Three.SetActive(false);
                }));
            }));
            StartCoroutine(PlayMusicStop(au.clip.length, () =>
            {
                One.SetActive(true);
                UGUIEventListener.Get(Item).onClick = ClickItem;
                Finger.SetActive(true);
                // The callback is set before Item is clickable, so it is already in place whenever
                // ScaleCommon is activated.
                ScaleCommon.lastEndAction = () =>
                {
                    Next();
                };
                commonCa.Play();
            }));
        }

        private IEnumerator PlayMusicStop(float time, UnityAction callback)
        {
            yield return new WaitForSeconds(time);
            callback?.Invoke();
        }

        /// <summary>
        /// Repeated clicks only set the object active again; Next is tied to ScaleCommon's end
        /// callback, not to the click.
        /// </summary>
        private void ClickItem(GameObject go)
        {
            ScaleCommon.gameObject.SetActive(true);
        }
    }
}
