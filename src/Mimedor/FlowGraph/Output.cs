/*
 * Named output port whose Set copies the given asset's value into the existing ValueAsset rather
 * than replacing it, and does nothing when there is no PropertyValue.
 */
using System;

namespace Mimedor.FlowGraph
{
    [Serializable]
    public  class Output
    {
        public string title;
        public PropertyValue value;

        public  ValueAsset Get()
        {
            return value?.value;
        }

        public void Set(ValueAsset asset)
        {
            value?.SetValue(asset.Value);
        }
    }
}
