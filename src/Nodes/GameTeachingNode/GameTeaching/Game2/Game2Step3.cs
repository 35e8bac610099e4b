/*
 * Runs a left-or-right choice after the Game2_3 clip has played, using the base Delay. The finger
 * hint and both arrow click handlers are set up only then. A left click shows a wrong marker and
 * plays CommonCa, whose angle-animation end hides the marker again. A right click plays CaNew's
 * movement from CenterTran to RightTran and calls GameSettleInfo when its last animation ends.
 * After the first right click, isClick is false and neither arrow does anything more.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Nodes.GameTeachingNode.GameTeaching.Game2
{
    public class Game2Step3 : BaseTeachingStep
    {
        public GameObject RightArrow;
        public GameObject LeftArrow;
        public GameObject WrongItem;
        public GameObject WrongImg;
        public CommonAnimationNew CaNew;
        public CommonAnimation CommonCa;
        public Transform CenterTran;
        public Transform RightTran;
        public GameObject Finger;
        /// <summary>
        /// Cleared by the first right click; while it is false, both handlers return without
        /// effect.
        /// </summary>
        bool isClick = true;

        private void Start()
        {
            // The path endpoints come from scene transforms at start, so the movement goes from
            // the centre position to the right one; the first point list must already hold at
            // least two entries.
            CaNew.pointAnimationList[0].pointList[0] = CenterTran.position;
            CaNew.pointAnimationList[0].pointList[1] = RightTran.position;
            //音效
            var au = AudioManager.Instance.PlayTempSound("Game2_3", "Prefab/GameTeaching/Game2");
            StartCoroutine(Delay(au.clip.length, () =>
            {
                Finger.SetActive(true);
                CommonCa.angleEndAction = () =>
                {
                    WrongImg.SetActive(false);
                };

                // The handlers are attached only after the clip ends, so the arrows ignore clicks
                // while the voice plays.
                UGUIEventListener.Get(RightArrow).onClick = RightClick;
                UGUIEventListener.Get(LeftArrow).onClick = LeftClick;
            }));
        }
        // 点击左边, 显示错误标识并播放一次错误动画
        void LeftClick(GameObject go)
        {
            if (isClick)
            {
                // Left clicks can repeat: each one shows the marker again and replays the wrong
                // animation.
                WrongImg.SetActive(true);
                CommonCa.Play();
            }
        }

        // 点击右边, 播放一次正确动画, 结算
        void RightClick(GameObject go)
        {
            if (isClick)
            {
                // The end callback is set before PlayAll so it is in place when the last animation
                // finishes.
                CaNew.lastEndAction = () =>
                {
                    GameSettleInfo();
                };
                CaNew.PlayAll();
                isClick = false;
            }
        }
    }
}
