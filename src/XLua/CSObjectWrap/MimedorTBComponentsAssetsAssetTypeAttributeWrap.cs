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
    public class MimedorTBComponentsAssetsAssetTypeAttributeWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Mimedor.TB.Components.Assets.AssetTypeAttribute);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 1, 1);
			
			
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TypeOfAsset", _g_get_TypeOfAsset);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "TypeOfAsset", _s_set_TypeOfAsset);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Mimedor.TB.Components.Assets.AssetTypeAttribute gen_ret = new Mimedor.TB.Components.Assets.AssetTypeAttribute();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Mimedor.TB.Components.Assets.AssetTypeAttribute constructor!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_TypeOfAsset(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetTypeAttribute gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetTypeAttribute)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.TypeOfAsset);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_TypeOfAsset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetTypeAttribute gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetTypeAttribute)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TypeOfAsset = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
