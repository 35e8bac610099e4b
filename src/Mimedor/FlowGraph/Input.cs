/*
 * Named input port: Get returns its PropertyValue's ValueAsset, or null when there is no
 * PropertyValue, and Set swaps in the given asset itself.
 */
using System;

namespace  Mimedor.FlowGraph
{
    [Serializable]
    public class Input
    {
        public string title;
        public PropertyValue value;

        public  ValueAsset Get()
        {
            return value?.value;
        }

        public void Set(ValueAsset asset)
        {
            value.value = asset;
        }
    }
}
