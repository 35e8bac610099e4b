/*
 * Plays the narration clip, waits for its length, then shows commonCa and makes Item clickable. A
 * click activates ScaleCommon, and the end of its animation settles the game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Nodes.GameTeachingNode.GameTeaching.Game6
{
    public class Game6Step4 : BaseTeachingStep
    {
        public GameObject commonCa;
        public GameObject Item;
        public CommonAnimationNew ScaleCommon;

        private void Start()
        {
            //音效
            var au = AudioManager.Instance.PlayTempSound("Game6_4", "Prefab/GameTeaching/Game6");
            // The click handler is attached only after the clip's full length has passed.
            StartCoroutine(PlayMusicStop(au.clip.length, () =>
            {
                commonCa.SetActive(true);
                // Assigning onClick with = replaces any handler already set on Item.
                UGUIEventListener.Get(Item).onClick = ClickItem;
                // This step ends by calling GameSettleInfo instead of Next, and only after
                // ScaleCommon's animation finishes following a click.
                ScaleCommon.lastEndAction = () =>
                {
                    GameSettleInfo();
                };
            }));
        }

        private IEnumerator PlayMusicStop(float time, UnityAction callback)
        {
            // WaitForSeconds uses scaled time, so a changed timeScale stretches or shortens this
            // wait.
            yield return new WaitForSeconds(time);
            callback?.Invoke();
        }

        private void ClickItem(GameObject go)
        {
            ScaleCommon.gameObject.SetActive(true);
        }
    }
}
