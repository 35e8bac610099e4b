/*
 * Lets Lua scripts create a SettingManager, call its GetValue lookup and read or replace its asset
 * reference. __Register adds one method, one getter and one setter to the instance metatable, then
 * registers the constructor. Strings cross the boundary as Lua strings, while the asset travels as
 * a translator-wrapped C# object.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class ComMimedorUnityCoreSettingSettingManagerWrap 
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Com.Mimedor.Unity.Core.Setting.SettingManager);

            // The counts 0, 1, 1, 1 are zero metamethods, one method (GetValue), one getter and
            // one setter (both for asset).
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 1, 1);
            
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetValue", _m_GetValue);
            
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "asset", _g_get_asset);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "asset", _s_set_asset);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaDLL.lua_gettop(L) == 1)
                {
                    
                    Com.Mimedor.Unity.Core.Setting.SettingManager gen_ret = new Com.Mimedor.Unity.Core.Setting.SettingManager();
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.luaL_error(L, "invalid arguments to Com.Mimedor.Unity.Core.Setting.SettingManager constructor!");
            
        }
        
		
        
        /// <summary>
        /// Called from Lua as manager:GetValue(key), so the colon syntax puts the manager in slot 1
        /// and the key in slot 2. The key is read as a string and the result is pushed as a Lua
        /// string, one return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetValue(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Com.Mimedor.Unity.Core.Setting.SettingManager gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingManager)translator.FastGetCSObj(L, 1);
                string key = LuaAPI.lua_tostring(L, 2);
                
                    var gen_ret = gen_to_be_invoked.GetValue( key );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
        /// <summary>
        /// Unlike the string accessors, asset goes through translator.Push, so Lua gets a reference
        /// to the C# object and can call its own registered members.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_asset(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingManager gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.asset);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// translator.GetObject converts the Lua value in slot 2 into the requested SettingAsset
        /// type. If the result is some other type, the explicit cast throws and the catch raises a
        /// Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_asset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingManager gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.asset = (Com.Mimedor.Unity.Core.Setting.SettingAsset)translator.GetObject(L, 2, typeof(Com.Mimedor.Unity.Core.Setting.SettingAsset));
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
