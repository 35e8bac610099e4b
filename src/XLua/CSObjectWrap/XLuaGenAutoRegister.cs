/*
 * Connects C# types to their generated Lua wrappers without registering any of them up front. The
 * static constructor passes Init to LuaEnv.AddIniter, and Init pairs twenty types with their
 * wrappers' __Register methods through DelayWrapLoader. Each call only records a loader for one
 * type, so adding or removing a type here means adding or removing its line together with its
 * generated wrap class.
 */
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The wrapped types and their __Register, handed to each LuaEnv's translator when it starts; a
    /// type is registered the first time a script reaches it.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        /// <summary>
        /// Every call is a plain mapping from a Type to a register method, so the order of the
        /// lines does not matter and a type left out of the list gets no delayed loader from this
        /// class.
        /// </summary>
        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
            // Each wrapper class is named after the type's full name with the dots dropped, e.g.
            // Com.Mimedor.Unity.Core.Setting.SettingKey gives
            // ComMimedorUnityCoreSettingSettingKeyWrap.
            translator.DelayWrapLoader(typeof(Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute), ComMimedorUnityCoreSettingSettingConfigAttributeWrap.__Register);
            translator.DelayWrapLoader(typeof(Com.Mimedor.Unity.Core.Setting.SettingKey), ComMimedorUnityCoreSettingSettingKeyWrap.__Register);
            translator.DelayWrapLoader(typeof(Com.Mimedor.Unity.Core.Setting.SettingManager), ComMimedorUnityCoreSettingSettingManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(Com.Mimedor.Unity.Core.Utility.DisplayFPS), ComMimedorUnityCoreUtilityDisplayFPSWrap.__Register);
            translator.DelayWrapLoader(typeof(Com.Mimedor.Unity.Core.Utility.Extends), ComMimedorUnityCoreUtilityExtendsWrap.__Register);
            // A nested type is wrapped on its own, apart from its outer class:
            // DynamicBoneColliderBase.Bound has its own DynamicBoneColliderBaseBoundWrap.
            translator.DelayWrapLoader(typeof(DynamicBoneColliderBase.Bound), DynamicBoneColliderBaseBoundWrap.__Register);
            translator.DelayWrapLoader(typeof(DynamicBoneColliderBase.Direction), DynamicBoneColliderBaseDirectionWrap.__Register);
            translator.DelayWrapLoader(typeof(DynamicBone.FreezeAxis), DynamicBoneFreezeAxisWrap.__Register);
            translator.DelayWrapLoader(typeof(DynamicBone.UpdateMode), DynamicBoneUpdateModeWrap.__Register);
            translator.DelayWrapLoader(typeof(IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime), IMonkeyCourseWareVideoVideoPlayerManagerEventKeyOfTimeWrap.__Register);
            translator.DelayWrapLoader(typeof(LoadCustomAssetResourceManager), LoadCustomAssetResourceManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(Mimedor.FlowGraph.GraphNodeAsset), MimedorFlowGraphGraphNodeAssetWrap.__Register);
            translator.DelayWrapLoader(typeof(Mimedor.TB.Components.Assets.AssetBindAnchor), MimedorTBComponentsAssetsAssetBindAnchorWrap.__Register);
            translator.DelayWrapLoader(typeof(Mimedor.TB.Components.Assets.AssetPackage), MimedorTBComponentsAssetsAssetPackageWrap.__Register);
            translator.DelayWrapLoader(typeof(Mimedor.TB.Components.Assets.AssetTypeAttribute), MimedorTBComponentsAssetsAssetTypeAttributeWrap.__Register);
            translator.DelayWrapLoader(typeof(TouchScript.InputSources.InputHandlers.MouseHandler), TouchScriptInputSourcesInputHandlersMouseHandlerWrap.__Register);
            translator.DelayWrapLoader(typeof(TouchScript.InputSources.InputHandlers.TouchHandler), TouchScriptInputSourcesInputHandlersTouchHandlerWrap.__Register);
            translator.DelayWrapLoader(typeof(TouchScript.InputSources.InputSource), TouchScriptInputSourcesInputSourceWrap.__Register);
            translator.DelayWrapLoader(typeof(TouchScript.Utils.PointerUtils), TouchScriptUtilsPointerUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(TouchScript.Utils.TransformUtils), TouchScriptUtilsTransformUtilsWrap.__Register);
        }

        /// <summary>
        /// A static constructor runs once, before the class is first used, so Init is added as an
        /// initer only once per app domain.
        /// </summary>
        static XLua_Gen_Initer_Register__()
        {
            // Init is private and nothing in this class calls it directly, so this delegate is how
            // it gets run.
            XLua.LuaEnv.AddIniter(Init);
        }
    }
}
