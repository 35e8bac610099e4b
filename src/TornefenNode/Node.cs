using UnityEngine;

namespace TornefenNode
{
    /// <summary>
    /// A panel opened through NodeManager from its prefab. Init runs once when it is made,
    /// Open each time it is opened; Close hides a cached node until it is opened again and destroys any other.
    /// </summary>
    public class Node : MonoBehaviour
    {
        internal bool isCache;

        public virtual void Init()
        {
        }

        public virtual void Open()
        {
        }

        /// <summary>
        /// isActiveClose tells a close the user asked for from one done on the way to something else.
        /// </summary>
        public virtual void Close(bool isActiveClose = true)
        {
            gameObject.SetActive(false);
            if (!isCache) Destroy(gameObject);
        }
    }
}
