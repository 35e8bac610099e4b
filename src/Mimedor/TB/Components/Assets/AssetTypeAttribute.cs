/*
 * Class attribute carrying one asset-type string; AllowMultiple lets a class such as AssetPackage
 * carry several.
 */
using System;

namespace Mimedor.TB.Components.Assets
{
    [AttributeUsage(
        AttributeTargets.Class, AllowMultiple = true)]
    public class AssetTypeAttribute : Attribute
    {
        public string TypeOfAsset { get; set; }

        public AssetTypeAttribute()
        { }
    }
}
