/*
 * Marks scene objects as binding slots that carry an asset type, guid, title, group and tags. Two
 * static lookups search every active anchor in the scene: one groups them by group name, and the
 * other finds one anchor by guid.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Mimedor.TB.Components.Assets
{
    public class AssetBindAnchor : MonoBehaviour
    {
        public AssetType aType;
        public string guid;
        public string title;
        public string groupName;
        public string[] tags;
        public bool isFilled;

        void OnEnable()
        {

        }


        public static Dictionary<string, List<AssetBindAnchor>> GetSceneBindAnchors()
        {
            Dictionary<string, List<AssetBindAnchor>> result = new Dictionary<string, List<AssetBindAnchor>>();
            var all = GameObject.FindObjectsOfType<AssetBindAnchor>();

            foreach (var anchor in all)
            {
                // Anchors that share a groupName go into one list, in the order FindObjectsOfType
                // returns them. For example, anchors in groups A, B, A give two keys, and A holds
                // two entries.
                if (result.TryGetValue(anchor.groupName, out var list))
                {
                    list.Add(anchor);
                }
                else
                {
                    result.Add(anchor.groupName, new List<AssetBindAnchor>() { anchor });
                }
            }

            return result;
        }

        public static AssetBindAnchor GetBindAnchorById(string guid)
        {
            var all = GameObject.FindObjectsOfType<AssetBindAnchor>();

            // The linear scan returns the first match, so when guids repeat, only one of those
            // anchors is reachable. If nothing matches, it logs a warning and returns null.
            for (var i = 0; i < all.Length; ++i)
            {
                if (all[i].guid == guid)
                {
                    return all[i];
                }
            }

            Debug.LogWarning("anchor not found " + " with guid:" + guid);
            return null;
        }

    }
}
