using System;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The wrapped types and their __Register, handed to each LuaEnv when it starts; the LuaEnv
    /// registers a type the first time a script reaches it.
    /// </summary>
    public static class XLua_Gen_Initer_Register__
    {
        public static void Init(LuaEnv env)
        {
            env.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute), ComMimedorUnityCoreSettingSettingConfigAttributeWrap.__Register);
            env.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingKey), ComMimedorUnityCoreSettingSettingKeyWrap.__Register);
            env.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingManager), ComMimedorUnityCoreSettingSettingManagerWrap.__Register);
            env.AddWrap(typeof(Com.Mimedor.Unity.Core.Utility.DisplayFPS), ComMimedorUnityCoreUtilityDisplayFPSWrap.__Register);
            env.AddWrap(typeof(Com.Mimedor.Unity.Core.Utility.Extends), ComMimedorUnityCoreUtilityExtendsWrap.__Register);
            env.AddWrap(typeof(DynamicBoneColliderBase.Bound), DynamicBoneColliderBaseBoundWrap.__Register);
            env.AddWrap(typeof(DynamicBoneColliderBase.Direction), DynamicBoneColliderBaseDirectionWrap.__Register);
            env.AddWrap(typeof(DynamicBone.FreezeAxis), DynamicBoneFreezeAxisWrap.__Register);
            env.AddWrap(typeof(DynamicBone.UpdateMode), DynamicBoneUpdateModeWrap.__Register);
            env.AddWrap(typeof(IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime), IMonkeyCourseWareVideoVideoPlayerManagerEventKeyOfTimeWrap.__Register);
            env.AddWrap(typeof(LoadCustomAssetResourceManager), LoadCustomAssetResourceManagerWrap.__Register);
            env.AddWrap(typeof(Mimedor.FlowGraph.GraphNodeAsset), MimedorFlowGraphGraphNodeAssetWrap.__Register);
            env.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetBindAnchor), MimedorTBComponentsAssetsAssetBindAnchorWrap.__Register);
            env.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetPackage), MimedorTBComponentsAssetsAssetPackageWrap.__Register);
            env.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetTypeAttribute), MimedorTBComponentsAssetsAssetTypeAttributeWrap.__Register);
            env.AddWrap(typeof(TouchScript.InputSources.InputHandlers.MouseHandler), TouchScriptInputSourcesInputHandlersMouseHandlerWrap.__Register);
            env.AddWrap(typeof(TouchScript.InputSources.InputHandlers.TouchHandler), TouchScriptInputSourcesInputHandlersTouchHandlerWrap.__Register);
            env.AddWrap(typeof(TouchScript.InputSources.InputSource), TouchScriptInputSourcesInputSourceWrap.__Register);
            env.AddWrap(typeof(TouchScript.Utils.PointerUtils), TouchScriptUtilsPointerUtilsWrap.__Register);
            env.AddWrap(typeof(TouchScript.Utils.TransformUtils), TouchScriptUtilsTransformUtilsWrap.__Register);
        }
    }
}
