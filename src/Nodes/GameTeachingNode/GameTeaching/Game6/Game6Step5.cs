/*
 * Plays the Game6Teaching clip when the step starts, loaded without a path argument.
 */
using UnityEngine;

namespace Nodes.GameTeachingNode.GameTeaching.Game6
{
    public class Game6Step5 : BaseTeachingStep
    {
        private void Start()
        {
            var au = AudioManager.Instance.PlayTempSound("Game6Teaching");
            UIUtils.DelayExecuteAction(au.clip.length, null);
        }
    }
}
