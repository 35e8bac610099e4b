#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class MimedorTBComponentsAssetsAssetPackageWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Mimedor.TB.Components.Assets.AssetPackage);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2);
			
			
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "assetFolder", _g_get_assetFolder);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "assetType", _g_get_assetType);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "assetFolder", _s_set_assetFolder);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "assetType", _s_set_assetType);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "File", "asset.json");
			
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Mimedor.TB.Components.Assets.AssetPackage gen_ret = new Mimedor.TB.Components.Assets.AssetPackage();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Mimedor.TB.Components.Assets.AssetPackage constructor!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_assetFolder(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetPackage gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetPackage)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.assetFolder);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_assetType(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetPackage gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetPackage)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.assetType);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_assetFolder(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetPackage gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetPackage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.assetFolder = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_assetType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetPackage gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetPackage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.assetType = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
