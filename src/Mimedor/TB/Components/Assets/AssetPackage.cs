/*
 * Serializable record of an asset folder and a type string, tagged with three asset-type labels;
 * File holds a fixed JSON file name.
 */
using System;

namespace Mimedor.TB.Components.Assets
{
    [AssetType(TypeOfAsset = "Character")]
    [AssetType(TypeOfAsset = "Scene")]
    [AssetType(TypeOfAsset = "Item")]
    [Serializable]
    public class AssetPackage
    {
        public const string File = "asset.json";
        public string assetFolder;
        public string assetType;
    }
}
