/*
 * Collects every Transform in a hierarchy, root included, whose UITag component carries a given
 * tag, by walking depth-first through the children and filtering each component it finds along the
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mimedor.TCreatorConvert {
    public static class UIExtends {
        public static Transform[] FindAllTag(this Transform trans, string tag) {
            var tagged = new List<UITag>();
            trans.FindAllInChild(tag, ref tagged, (t) => t.HaveTag(tag));
            return tagged.Select((t) => t.transform).ToArray();
        }

        static void FindAllInChild<T>(this Transform trans, string tag, ref List<T> outList, Func<T, bool> filter = null) where T : Component {
            var component = trans.GetComponent<T>();
            if (component != null) {
                // With no filter, every found component is added; a filter returning false skips
                // only this node, and its children are still searched.
                if (filter?.Invoke(component) ?? true) {
                    outList.Add(component);
                }
            }
            for (int i = 0; i < trans.childCount; i++) {
                trans.GetChild(i).FindAllInChild<T>(tag, ref outList, filter);
            }
        }
    }
}
