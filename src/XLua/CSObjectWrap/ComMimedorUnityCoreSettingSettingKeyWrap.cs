/*
 * Binds SettingKey to Lua scripts by giving instances three string members, Key, Value and Type,
 * each with a getter and a setter, plus a constructor that takes no arguments. __Register is the
 * single entry point: it sets up the per-instance accessors first and then the class table used to
 * create instances. All callbacks follow the same pattern: translator lookup, receiver in slot 1,
 * optional value in slot 2, and any exception converted into a Lua error.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class ComMimedorUnityCoreSettingSettingKeyWrap 
    {
        /// <summary>
        /// Object registration has to be closed by EndObjectRegister before BeginClassRegister
        /// opens the class-side block.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Com.Mimedor.Unity.Core.Setting.SettingKey);

            // The counts 3 and 3 are the numbers of getters and setters registered below. The
            // zeros stand for the absent metamethods and methods.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 3, 3);
            
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Key", _g_get_Key);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Value", _g_get_Value);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Type", _g_get_Type);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Key", _s_set_Key);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Value", _s_set_Value);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Type", _s_set_Type);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Succeeds only when the stack holds the single callee value, so SettingKey() yields a new
        /// object and any argument count above zero falls through to the invalid-arguments error.
        /// The new instance is pushed through the translator, so Lua receives a wrapped reference
        /// to the C# object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaDLL.lua_gettop(L) == 1)
                {
                    
                    Com.Mimedor.Unity.Core.Setting.SettingKey gen_ret = new Com.Mimedor.Unity.Core.Setting.SettingKey();
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exceptions from the constructor or from Push are reported as Lua errors instead
                // of escaping into native code.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.luaL_error(L, "invalid arguments to Com.Mimedor.Unity.Core.Setting.SettingKey constructor!");
            
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Key(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    // FastGetCSObj resolves the Lua value in slot 1 back to its C# object. A wrong
				    // receiver type makes the cast throw and ends in the catch below.
				    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                    LuaDLL.lua_pushstring(L, gen_to_be_invoked.Key);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Value(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                    LuaDLL.lua_pushstring(L, gen_to_be_invoked.Value);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Type(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                    // Type here is a string member, pushed with lua_pushstring like Key and Value.
                    // Scripts get plain text, not a System.Type.
                    LuaDLL.lua_pushstring(L, gen_to_be_invoked.Type);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        
		
        
        /// <summary>
        /// Setter for Key. The value in slot 2 is read as a string and assigned directly, with no
        /// validation. Returning 0 tells Lua that nothing was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Key(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Key = LuaAPI.lua_tostring(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Value(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Value = LuaAPI.lua_tostring(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Type(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingKey gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingKey)translator.FastGetCSObj(L, 1);
                // Same conversion as the other setters, so assigning a number such as 3 to Type
                // stores the text "3".
                gen_to_be_invoked.Type = LuaAPI.lua_tostring(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
