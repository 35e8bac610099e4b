/*
 * Named node setting whose asset property reads the single ValueAsset of its PropertyValue;
 * FormerlySerializedAs lets data saved under the name Repeated load into repeated.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Mimedor.FlowGraph
{
    [Serializable]
    public class Property
    {
        public string title;
        public PropertyValue value;
        [FormerlySerializedAs("Repeated")]
        public bool repeated;

        [HideInInspector]
        public ValueAsset asset
        {
            get
            {
                return value.value;
            }
        }

    }
}
