/*
 * Lists the asset kinds used by an anchor's aType field; None, as value zero, is the default for
 * unset fields.
 */
using UnityEngine;
namespace Mimedor.TB.Components.Assets
{
    /// <summary>
    /// 素材类型
    /// </summary>
    public enum AssetType
    {
        None,
        Interaction,
        ItemAsset,
        CharacterAsset,
        SceneAsset,
        StaticTeachingAid,

        CharacterAccessory
    }
}
