/*
 * Holds a value either as one ValueAsset or, when isArray is set, as a list, and its setters throw
 * when used on the wrong kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Mimedor.FlowGraph
{
    [Serializable]
    public class PropertyValue
    {
        public bool isArray;
        public List<ValueAsset> arrayValue;
        public ValueAsset value;
        public AssetType assetType;

        public void SetAssetValue(ValueAsset v)
        {
            if (isArray)
            {
                throw new Exception("can't set value on array property");
            }

            // The type must match exactly, and the given asset itself is stored, so later changes
            // made to it show here.
            if (v.assetType != this.assetType)
            {
                throw new InvalidCastException($"can't set {v.assetType} to {this.assetType}");
            }
            value = v;

        }

        public void SetArrayValue(params ValueAsset[] arrays)
        {
            if (!isArray)
            {
                throw new Exception("can't set value on single value property");
            }

            // The params array is copied into a new list, which replaces any earlier elements.
            this.arrayValue = arrays.ToList();
        }

        public PropertyValue()
        {
            // Both holders start non-null, so SetValue can write into value right away.
            this.value = new ValueAsset();
            this.arrayValue = new List<ValueAsset>();
        }
        
        public void SetValue(object v)
        {
            if (isArray)
            {
                throw new Exception("can't set value on array property");
            }
            
            value.SetValue(v);
          
        }
    }
}
