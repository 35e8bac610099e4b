/*
 * Exposes SettingConfigAttribute to Lua scripts through xLua. __Register builds an instance
 * metatable with read and write accessors for the Key, Value and Label strings, then registers a
 * class table whose constructor is __CreateInstance. Each accessor is a static callback that finds
 * the ObjectTranslator for the calling Lua state, takes the target object from stack slot 1 and,
 * for setters, the new value from slot 2. A C# exception thrown inside any callback is caught and
 * raised again as a Lua error, so the failure reaches the calling script instead of unwinding
 * through native code.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class ComMimedorUnityCoreSettingSettingConfigAttributeWrap 
    {
        /// <summary>
        /// Runs the object registration pair first and the class registration pair second, with
        /// each Begin call matched by its End and only RegisterFunc calls in between.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute);

            // The trailing counts 0, 0, 3, 3 match what follows: no metamethods, no methods, three
            // getters and three setters. Keep them in step when an accessor is added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 3, 3);
            
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Key", _g_get_Key);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Value", _g_get_Value);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Label", _g_get_Label);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Key", _s_set_Key);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Value", _s_set_Value);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Label", _s_set_Label);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// The attribute lets this static method be handed to native Lua as a callback on
        /// ahead-of-time platforms. A stack of exactly one value means the call carried only the
        /// callee and no constructor arguments, so a new instance is built and pushed as the single
        /// result. A call such as SettingConfigAttribute(1) leaves two values on the stack, skips
        /// the branch and ends in the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaDLL.lua_gettop(L) == 1)
                {
                    
                    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_ret = new Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute();
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exception.ToString includes the type, message and stack trace, so the Lua error
                // shows where the C# side failed.
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.luaL_error(L, "invalid arguments to Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute constructor!");
            
        }
        
		
        /// <summary>
        /// Slot 1 must hold the attribute instance. If it holds another type the cast throws, and
        /// if it resolves to null the property read throws. Either way the catch turns the failure
        /// into a Lua error, and on success one string is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Key(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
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
				    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
                    LuaDLL.lua_pushstring(L, gen_to_be_invoked.Value);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Label(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
                    LuaDLL.lua_pushstring(L, gen_to_be_invoked.Label);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        
		
        
        /// <summary>
        /// Handles assignments such as obj.Key = v, with the instance in slot 1 and v in slot 2.
        /// Under the Lua C API a number is converted to text, so 42 is stored as "42". The method
        /// returns 0 because an assignment pushes no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Key(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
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
			    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Value = LuaAPI.lua_tostring(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Label(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute gen_to_be_invoked = (Com.Mimedor.Unity.Core.Setting.SettingConfigAttribute)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Label = LuaAPI.lua_tostring(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
