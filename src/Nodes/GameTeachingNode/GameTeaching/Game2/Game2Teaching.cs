/*
 * Declares no members of its own; everything comes from BaseTeaching.
 */
using UnityEngine;

namespace Nodes.GameTeachingNode.GameTeaching.Game2
{
    public class Game2Teaching : BaseTeaching
    {
        
    }
}
