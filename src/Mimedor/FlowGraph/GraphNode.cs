/*
 * Serializable node of a flow graph, made of a guid, a type name, and lists of inputs, outputs,
 * next-flow titles and properties. The Create methods add ports whose PropertyValue and ValueAsset
 * both carry the given AssetType. CreateFrom clones a node by a JSON round trip under a new guid.
 * Lookups scan the lists in order and return the first match by title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mimedor.FlowGraph.FlowJson;

namespace Mimedor.FlowGraph
{
    [System.Serializable]
    public class GraphNode
    {
        public Vector2 position; 
        public string guid;
       public string nodeType;


        public List<Input> inputs ;
        public List<Output> outputs ;
        public List<string> nextFlows ;
        public List<Property> properties ;
        public bool isStart = false;

        public static GraphNode CreateEmpty(string type)
        {
            // Every list starts empty, so the Create methods can add to them right away.
            return new GraphNode()
            {
                guid = Guid.NewGuid().ToString(),
                nodeType = type,
                inputs = new List<Input>(),
                outputs = new List<Output>(),
                nextFlows = new List<string>(),
                properties = new List<Property>()
            };
        }

        public Property GetProperty(string title)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                if (properties[i].title == title)
                    return properties[i];
            }

            return null;
        }

        public object GetPropertyValue(string title)
        {
            var val = GetProperty(title);
            // Null when no property has the title; otherwise the value picked by the ValueAsset's
            // own assetType.
            return val?.asset.Value;
        }

        public bool HasProperty(string title)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                if (properties[i].title == title)
                    return true;
            }

            return false;
        }

        public static GraphNode CreateFrom(GraphNode source)
        {
            // Serializing and reading back gives the clone its own port and value objects; only
            // the guid is changed afterwards, so the clone keeps the source's position and type.
            var json = JsonUtility.ToJson(source);
            var node = JsonUtility.FromJson<GraphNode>(json);
            node.guid = Guid.NewGuid().ToString();
            return node;
        }

        public void CreateNextLink(string title)
        {
            nextFlows.Add(title);
        }


        public void CreateInput(string title, AssetType type)
        {
            var asset = new ValueAsset();
            // The ValueAsset and its PropertyValue carry the same type, which
            // PropertyValue.SetAssetValue checks later.
            asset.assetType = type;

            var input = new Input()
            {
                value = new PropertyValue()
                {
                    assetType = type,
                    value = asset
                },
                title = title
            };

            inputs.Add(input);
        }

        public void CreateOutput(string title, AssetType type)
        {
            var asset = new ValueAsset();
            asset.assetType = type;
            var value = new PropertyValue
            {
                value = asset,
                assetType = type
            };
            outputs.Add(new Output()
            {
                value = value,
                title = title
            });
        }


        public Property CreateProperty(string title, AssetType type, bool repeated)
        {
            var asset = new ValueAsset();
            asset.assetType = type;
            // A repeated property becomes an array PropertyValue: SetValue and SetAssetValue throw
            // on it, so SetArrayValue must be used.
            var value = new PropertyValue
            {
                value = asset,
                isArray = repeated,
                assetType = type
            };

            var pr = new Property
            {
                value = value,
                title = title,
                repeated = repeated
            };
            properties.Add(pr);
            return pr;
        }

        public Output GetOutput(int index)
        {
            // Example: with 2 outputs, index 0 or 1 returns a port, and index 2 or -1 throws.
            if(index>=0 && index < outputs.Count)
                return outputs[index];
            throw new Exception($"Out of index {index} but only count {outputs.Count}"); 
        }
        public Input GetInput(int index)
        {
            if (index >= 0 && index < inputs.Count)
                return inputs[index];
            throw new Exception($"Out of index {index} but only count {inputs.Count}"); 
        }


        public Input GetByInputTitle(string title)
        {
            foreach (var input in inputs)
            {
                if (input.title == title)
                    return input;
            }

            // Unlike GetByOutputTitle, a missing input title gives null rather than an exception.
            return null;
        }

        public Output GetByOutputTitle(string title)
        {
            foreach (var output in outputs)
            {
                if (output.title == title)
                    return output;
            }

            // A missing output title throws; call HasOutput first to test for it.
            throw new Exception("no found title " + title);
        }

        public bool HasOutput(string title)
        {
            foreach (var output in outputs)
            {
                if (output.title == title)
                    return true;
            }

            return false;
        }

        public bool HasInput(string title)
        {
            foreach (var input in inputs)
            {
                if (input.title == title)
                    return true;
            }

            return false;
        }

        public override string ToString()
        {
            // This is the text FlowRunningStatus writes into its logs: the guid, then the type,
            // each in brackets.
            return $"[{guid}]-[{nodeType}] ";
        }
    }
}
