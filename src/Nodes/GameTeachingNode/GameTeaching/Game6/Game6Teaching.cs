/*
 * Declares no members of its own; everything comes from BaseTeaching.
 */
using UnityEngine;

namespace Nodes.GameTeachingNode.GameTeaching.Game6
{
    public class Game6Teaching : BaseTeaching
    {

    }
}
