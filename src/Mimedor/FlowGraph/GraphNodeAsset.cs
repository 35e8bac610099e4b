/*
 * Unity asset holding a flow graph: the node list, the link list and the guid of the node where a
 * run begins. AddNode and AddLink build the graph. AddLink also keeps each next-flow port to at
 * most one outgoing link and each input to at most one incoming value link, removing the older
 * link when a new one is added. RemoveEntity takes a node's links with it. The Try and Get methods
 * are linear scans used at run time by FlowStateMachine and FlowRunningStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mimedor.FlowGraph
{

    [System.Serializable]
    [CreateAssetMenu(fileName = "flowgraph.asset",menuName = "FlowGraph Asset", order = 0)]
    public class GraphNodeAsset : ScriptableObject
    {
        [SerializeField]
        public List<GraphNode> entities = new List<GraphNode>();
        [SerializeField]
        public List<LinkEdge> links = new List<LinkEdge>();

        /// <summary>
        /// Guid of the node that FlowStateMachine.Active launches when it is given no guid.
        /// </summary>
        public string enterEntity;

        public void AddNode(GraphNode node)
        {
            if (entities == null)
            {
                entities = new List<GraphNode>();
            }
            
            entities.Add(node);
            // The first node added becomes the entry; later nodes leave it unchanged.
            if (entities.Count == 1)
            {
                enterEntity = node.guid;
            }
        }

        public LinkEdge AddLink(LinkEdge.LinkType type, string fromId,string fromTitle, string toId,string toTitle)
        {
    
            
            // Missing ids only warn, while ids that match no node log an error; both cases return
            // null and add nothing.
            if (string.IsNullOrEmpty(fromId) || string.IsNullOrEmpty(toId))
            {
                Debug.LogWarning($"{type} fromId:{fromId}->to:{toId}" );
                return null;
            }

            var fromNode = GetNodeById(fromId);
            var toNode   = GetNodeById(toId);
            if (fromNode == null || toNode == null)
            {
                Debug.LogError($"{type} fromId:{fromId}->to:{toId}" );
                return null;
            }

      
            Debug.Log($"[{type}] From:{fromNode.nodeType}.{fromTitle} -> {toNode.nodeType}.{toTitle}");

            if (this.links == null)
            {
                this.links = new List<LinkEdge>();
            }

            LinkEdge linkEdge = null;
            var removeLinks = new Queue<LinkEdge>();
            if (type == LinkEdge.LinkType.FlowLink)
            {
                
                // A flow link must start from a title that the node lists in nextFlows; toTitle is
                // not checked.
                if (!fromNode.nextFlows.Contains(fromTitle))
                {
                    Debug.LogError($"{type} fromId:{fromId}->to:{toId} not found {fromTitle} in next flows" );
                    return null;
                }
                    // 正常流程，只找同一节点的前个流程
                foreach (var link in links)
                {
                    // Example: with A.Next already linked to B, linking A.Next to C queues A→B for
                    // removal, so A.Next then leads only to C.
                    if (link.linkType == type && link.fromId == fromId && link.fromTitle == fromTitle)
                    {
                        removeLinks.Enqueue(link);
                    }
                }
              
            }
            else if(type  == LinkEdge.LinkType.ValueLink)
            {
                if (fromNode.HasOutput(fromTitle) == false)
                {
                    Debug.LogError($" OutPut:{type} fromId:{fromId}->to:{toId} not found from title {fromTitle} in outputs" );
                    return null;
                }
                
                if (toNode.HasInput(toTitle) == false)
                {
                    Debug.LogError($"Input: {type} fromId:{fromId}->to:{toId} not found to title {toTitle} in inputs" );
                    return null;
                }
                // 框框，只找同一节点，相同名字的
                foreach (var link in links)
                {
                    // Example: if X.out feeds Y.in, linking Z.out to Y.in drops X→Y, while X.out
                    // may still feed other inputs.
                    if (link.linkType == type && link.toId == toId && link.toTitle == toTitle)
                    {
                        removeLinks.Enqueue(link);
                    }
                }
            }

            // Removal waits until the scan ends, since changing links inside the foreach would
            // throw.
            while (removeLinks.Count > 0)
            {
                links.Remove(removeLinks.Dequeue());
            }

           linkEdge = new LinkEdge()
            {
                linkType = type,
                fromId = fromId,
                toId = toId,
                toTitle = toTitle,
                fromTitle = fromTitle
            };
            
            // Each new link gets a fresh Guid id, which is what FlowRunningStatus looks links up
            // by.
            linkEdge.GenID();
            
            links.Add(linkEdge);

            return linkEdge;
        }

        public void RemoveEntity(GraphNode node)
        {
            entities.Remove(node);

            var removeLinks = new Queue<LinkEdge>();
            foreach (var link in links)
            {
                // Links in both directions are removed, so no link is left pointing at the removed
                // node.
                if (link.fromId == node.guid || link.toId == node.guid)
                {
                    removeLinks.Enqueue(link);
                }
            }

            while (removeLinks.Count > 0)
            {
                links.Remove(removeLinks.Dequeue());
            }
        }

        public void RemoveLink(LinkEdge link)
        {
            links.Remove(link);
        }
        
        public bool TryFindLinkWithToIdAndTitle(string nodeGuid, string title,out LinkEdge l)
        {
            for (int i = 0; i < links.Count; i++)
            {
                LinkEdge link = links[i];

                // Any link type can match; the first link in list order whose target node and
                // title match is returned.
                if (link.toId != nodeGuid)
                {
                    continue;
                }

                if (link.toTitle != title)
                {
                    continue;
                }

                l = link;
                return true;
            }

            l = null;
            return false;
        }
        public bool TryFindLinkWithFromIdAndTitle(string nodeGuid, string title,out LinkEdge l)
        {
            for (int i = 0; i < links.Count; i++)
            {
                LinkEdge link = links[i];

                // Returns the first match in list order; AddLink leaves at most one flow link per
                // port.
                if (link.fromId != nodeGuid)
                {
                    continue;
                }

                if (link.fromTitle != title)
                {
                    continue;
                }

                l = link;
                return true;
            }

            l = null;
            return false;
        }

        public LinkEdge AddFlowLink(string guid, string toId,string title = null)
        {
            var fromNode = GetNodeById(guid);
            // With no title given, the node's first next-flow title is used; the target end is
            // always named Enter.
            if (string.IsNullOrEmpty(title))
            {
                title = fromNode.nextFlows.FirstOrDefault();
            }

            if (string.IsNullOrEmpty(title))
                throw new Exception("not found link in "+ fromNode.nodeType);
            
            return AddLink(LinkEdge.LinkType.FlowLink, guid,title, toId, "Enter");
        }

        public GraphNode GetNodeById(string guid)
        {
            foreach (var node in entities)
            {
                if(node.guid == guid)
                    return node;
            }

            return null;
        }
        
        public LinkEdge GetLinkById(string id)
        {
            foreach (var link in links)
            {
                if(link.id == id)
                    return link;
            }

            return null;
        }
        
        public GraphNode[] GetNodesByType(string type)
        {
            var list = new List<GraphNode>();
            foreach (var node in entities)
            {
                if(node.nodeType == type)
                    list.Add(node);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Links that already have an id keep it.
        /// </summary>
        public void RefreshLinkIdIfEmpty()
        {
            foreach (var link in links)
            {
                if (string.IsNullOrEmpty(link.id))
                {
                    link.GenID();
                }
            }
        }
    }
}
