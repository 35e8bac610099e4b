using System;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The wrapped types and their __Register, handed to every LuaEnv when this assembly loads;
    /// a LuaEnv registers a type the first time a script reaches it.
    /// </summary>
    public static class XLua_Gen_Initer_Register__
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            LuaEnv.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute), ComMimedorUnityCoreSettingSettingConfigAttributeWrap.__Register);
            LuaEnv.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingKey), ComMimedorUnityCoreSettingSettingKeyWrap.__Register);
            LuaEnv.AddWrap(typeof(Com.Mimedor.Unity.Core.Setting.SettingManager), ComMimedorUnityCoreSettingSettingManagerWrap.__Register);
            LuaEnv.AddWrap(typeof(Com.Mimedor.Unity.Core.Utility.DisplayFPS), ComMimedorUnityCoreUtilityDisplayFPSWrap.__Register);
            LuaEnv.AddWrap(typeof(Com.Mimedor.Unity.Core.Utility.Extends), ComMimedorUnityCoreUtilityExtendsWrap.__Register);
            LuaEnv.AddWrap(typeof(DynamicBoneColliderBase.Bound), DynamicBoneColliderBaseBoundWrap.__Register);
            LuaEnv.AddWrap(typeof(DynamicBoneColliderBase.Direction), DynamicBoneColliderBaseDirectionWrap.__Register);
            LuaEnv.AddWrap(typeof(DynamicBone.FreezeAxis), DynamicBoneFreezeAxisWrap.__Register);
            LuaEnv.AddWrap(typeof(DynamicBone.UpdateMode), DynamicBoneUpdateModeWrap.__Register);
            LuaEnv.AddWrap(typeof(IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime), IMonkeyCourseWareVideoVideoPlayerManagerEventKeyOfTimeWrap.__Register);
            LuaEnv.AddWrap(typeof(LoadCustomAssetResourceManager), LoadCustomAssetResourceManagerWrap.__Register);
            LuaEnv.AddWrap(typeof(Mimedor.FlowGraph.GraphNodeAsset), MimedorFlowGraphGraphNodeAssetWrap.__Register);
            LuaEnv.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetBindAnchor), MimedorTBComponentsAssetsAssetBindAnchorWrap.__Register);
            LuaEnv.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetPackage), MimedorTBComponentsAssetsAssetPackageWrap.__Register);
            LuaEnv.AddWrap(typeof(Mimedor.TB.Components.Assets.AssetTypeAttribute), MimedorTBComponentsAssetsAssetTypeAttributeWrap.__Register);
            LuaEnv.AddWrap(typeof(TouchScript.InputSources.InputHandlers.MouseHandler), TouchScriptInputSourcesInputHandlersMouseHandlerWrap.__Register);
            LuaEnv.AddWrap(typeof(TouchScript.InputSources.InputHandlers.TouchHandler), TouchScriptInputSourcesInputHandlersTouchHandlerWrap.__Register);
            LuaEnv.AddWrap(typeof(TouchScript.InputSources.InputSource), TouchScriptInputSourcesInputSourceWrap.__Register);
            LuaEnv.AddWrap(typeof(TouchScript.Utils.PointerUtils), TouchScriptUtilsPointerUtilsWrap.__Register);
            LuaEnv.AddWrap(typeof(TouchScript.Utils.TransformUtils), TouchScriptUtilsTransformUtilsWrap.__Register);
        }
    }
}
