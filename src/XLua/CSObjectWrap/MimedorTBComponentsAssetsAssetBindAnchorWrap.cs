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
    public class MimedorTBComponentsAssetsAssetBindAnchorWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Mimedor.TB.Components.Assets.AssetBindAnchor);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 6, 6);
			
			
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "aType", _g_get_aType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "guid", _g_get_guid);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "title", _g_get_title);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "groupName", _g_get_groupName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "tags", _g_get_tags);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isFilled", _g_get_isFilled);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "aType", _s_set_aType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "guid", _s_set_guid);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "title", _s_set_title);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "groupName", _s_set_groupName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "tags", _s_set_tags);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isFilled", _s_set_isFilled);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetSceneBindAnchors", _m_GetSceneBindAnchors_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetBindAnchorById", _m_GetBindAnchorById_xlua_st_);
            
            
            Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Mimedor.TB.Components.Assets.AssetBindAnchor gen_ret = new Mimedor.TB.Components.Assets.AssetBindAnchor();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Mimedor.TB.Components.Assets.AssetBindAnchor constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetSceneBindAnchors_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                
                    
                    {
                        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Mimedor.TB.Components.Assets.AssetBindAnchor>> gen_ret = Mimedor.TB.Components.Assets.AssetBindAnchor.GetSceneBindAnchors(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    }
                    
                    
                    
                    return 1;
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetBindAnchorById_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
                
                    
                    {
                        string _id = LuaAPI.lua_tostring(L, 1);
                        
                        Mimedor.TB.Components.Assets.AssetBindAnchor gen_ret = Mimedor.TB.Components.Assets.AssetBindAnchor.GetBindAnchorById( _id );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    }
                    
                    
                    
                    return 1;
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_aType(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                
                    translator.Push(L, gen_to_be_invoked.aType);
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_guid(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.guid);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_title(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.title);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_groupName(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.groupName);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tags(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                
                    translator.Push(L, gen_to_be_invoked.tags);
                
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_isFilled(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.isFilled);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_aType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                Mimedor.TB.Components.Assets.AssetType gen_value; translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.aType = gen_value;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_guid(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.guid = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_title(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.title = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_groupName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.groupName = LuaAPI.lua_tostring(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tags(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.tags = (string[])translator.GetObject(L, 2, typeof(string[]));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_isFilled(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.TB.Components.Assets.AssetBindAnchor gen_to_be_invoked = (Mimedor.TB.Components.Assets.AssetBindAnchor)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.isFilled = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
