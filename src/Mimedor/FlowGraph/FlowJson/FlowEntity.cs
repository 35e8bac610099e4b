/*
 * Serializable description of a node type, which FlowTypeDefines.LoadForEditor turns into a
 * GraphNode template from its type name, next-flow titles, inputs, outputs and properties.
 */
using System.Collections.Generic;

namespace Mimedor.FlowGraph.FlowJson
{
    [System.Serializable]
    public class FlowEntity
    {
        public string FlowType;
        public List<string> Next;
        public List<FlowValue> Input;
        public List<FlowValue> Output;
        public List<FlowValue> Properties;
        public FlowEntity()
        {
            Next = new List<string>();
            Input = new List<FlowValue>();
            Output = new List<FlowValue>();
            Properties = new List<FlowValue>();
        }
    }

}
