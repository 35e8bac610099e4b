/*
 * Serializable edge between two node ports. A FlowLink joins a next-flow title to a node, and a
 * ValueLink joins an output title to an input title. GenID gives the edge a new Guid string.
 */
using System;


namespace Mimedor.FlowGraph
{
    [Serializable]
    public class LinkEdge
    {
        public string id;
        //当签的gid;
        public string fromId;
        public string fromTitle;
        //目标gid;
        public string toId;
        public string toTitle;

        public LinkType linkType;

        public void GenID()
        {
            this.id = Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            return $"[{linkType}] {fromId} {fromTitle} - {toId} {toTitle}";
        }

        public enum LinkType
        {
            FlowLink = 0,
            ValueLink
        }
    }
}
