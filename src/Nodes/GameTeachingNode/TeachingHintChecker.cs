/*
 * Holds inspector references to a Text and a click-to-continue object, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nodes.GameTeachingNode
{
    public class TeachingHintChecker : MonoBehaviour
    {
        public Text text;
        public GameObject clickToContinue;
    }
}
