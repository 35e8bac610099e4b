/*
 * Tagged value for one port or property, where assetType chooses which typed field holds the data.
 * SetValue converts an object and stores it in that field, and Value reads it back boxed. A value
 * written under one type is therefore not seen after assetType changes to another. Types without a
 * case only log a warning, so SetValue stores nothing and Value returns null.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace  Mimedor.FlowGraph
{
    [Serializable]
    public class ValueAsset
    {
        public AssetType assetType = AssetType.String;

        public bool boolValue;
        public int intValue;
        public float floatValue;
        public string stringValue;
        [FormerlySerializedAs("gameobjectValue")] public GameObject objectValue;
        public Vector3 vector3Value;
        public Texture2D textureValue;
        public AudioClip audioClipValue;
        public string extendValue;

        public void SetValue(object value)
        {
            switch (assetType)
            {
                case AssetType.Boolean:
                    boolValue = (bool)value;
                    break;
                case AssetType.Float:
                    // Parses the value's text, following the current culture, so strings and
                    // numbers both work: SetValue("2.5") gives 2.5, SetValue(3) gives 3, and text
                    // that doesn't parse leaves 0.
                    float.TryParse(value.ToString(),out floatValue);
                    break;
                case AssetType.Int:
                    // Unboxing needs exactly a boxed int: a long or a float passed here throws
                    // InvalidCastException.
                    intValue = (int)value;
                    break;
                case AssetType.String:
                case AssetType.AssetAddress:
                case AssetType.Scene:
                    // Any other type throws InvalidCastException; null is stored as null.
                    stringValue = (string)value;
                    break;
                case AssetType.Texture:
                    textureValue = (Texture2D)value;
                    break;
                case AssetType.Vector3:
                    vector3Value = (Vector3)value;
                    break;
                case AssetType.AudioClip:
                    audioClipValue = (AudioClip)value;
                    break;
                case AssetType.GameObject:
                    objectValue = (GameObject)value;
                    break;
                default:
                    Debug.LogWarning($"Unsupported the set type :{assetType}");
                    break;
            }
        }

        public object Value
        {
            get
            {
                switch (assetType)
                {
                    case AssetType.Boolean:
                        return boolValue;
                    case AssetType.Float:
                        return floatValue;
                    case AssetType.Int:
                        return intValue;
                    case AssetType.String:
                    case AssetType.AssetAddress:
                    case AssetType.Scene:
                        return  stringValue;
                    case AssetType.Texture:
                        return   textureValue;
                    case AssetType.Vector3:
                        return   vector3Value;
                    case AssetType.AudioClip:
                        return   audioClipValue;
                    case AssetType.GameObject:
                        return   objectValue;
                    default:
                        Debug.LogWarning($"Unsupported the set type :{assetType}");
                        return null;
                }

            }
        }

        public T ValueAs<T>()
        {
            // Casts the boxed value, so T must match the stored type: ValueAs<float>() on an Int
            // asset throws, while ValueAs<object>() never does.
            return (T)Value;
        }
    }
}
