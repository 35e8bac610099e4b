using System;
using System.Collections.Generic;
using UnityEngine;

namespace TornefenNode
{
    /// <summary>
    /// Makes each node from the prefab folder/TypeName, under the page canvas, and opens it on top of
    /// what is shown. A node opened with isCache is kept when it closes and shown again; any other is made
    /// afresh on each opening and destroyed when it closes.
    /// </summary>
    public static class NodeManager
    {
        private static readonly Dictionary<Type, Node> nodes = new Dictionary<Type, Node>();

        /// <summary>
        /// Opens a floating node (drawn above pages and other nodes), not cached; an open one is returned as
        /// it is, on top.
        /// </summary>
        public static T OpenFloatNode<T>(string folder) where T : Node
        {
            return Open<T>(false, folder);
        }

        /// <summary>
        /// The level picker and the settle panel open with (true, false, true): cached, and shown on top.
        /// </summary>
        public static T OpenNode<T>(bool isCache, bool isFloat, bool isTop, string folder) where T : Node
        {
            return Open<T>(isCache, folder);
        }

        public static void CloseNode<T>(bool isActiveClose = true) where T : Node
        {
            T node = GetNode<T>();
            if (node) node.Close(isActiveClose);
        }

        /// <summary>
        /// The open node of this type, or null.
        /// </summary>
        public static T GetNode<T>() where T : Node
        {
            return nodes.TryGetValue(typeof(T), out Node node) && node && node.gameObject.activeSelf ? (T)node : null;
        }

        private static T Open<T>(bool isCache, string folder) where T : Node
        {
            T node = GetNode<T>();
            if (node) { node.transform.SetAsLastSibling(); return node; }
            nodes.TryGetValue(typeof(T), out Node made);
            node = made as T;
            if (!node || !node.isCache)
            {
                GameObject prefab = Resources.Load<GameObject>($"{folder}/{typeof(T).Name}");
                if (!prefab)
                {
                    LogUtils.LogError($"no node prefab {folder}/{typeof(T).Name}", false);
                    return null;
                }
                Transform parent = PageManager.Instance ? PageManager.Instance.transform : null;
                GameObject obj = UnityEngine.Object.Instantiate(prefab, parent, false);
                obj.name = typeof(T).Name;
                node = obj.GetComponent<T>();
                node.isCache = isCache;
                nodes[typeof(T)] = node;
                node.Init();
            }
            node.gameObject.SetActive(true);
            node.transform.SetAsLastSibling();
            node.Open();
            return node;
        }
    }
}
