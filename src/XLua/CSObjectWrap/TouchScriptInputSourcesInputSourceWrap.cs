/*
 * Exposes the TouchScript InputSource type to Lua through xLua. __Register adds four instance
 * methods plus a CoordinatesRemapper getter and setter, so these members are callable on
 * InputSource objects pushed to Lua. The class table gets a constructor callback that only raises
 * an error, so Lua cannot create InputSource instances itself. Each member callback takes the
 * receiver from stack index 1, calls the C# member, and turns any exception into a Lua error.
 */
#pragma warning disable 414,105,472

namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    using RealStatePtr = System.IntPtr;

    public class TouchScriptInputSourcesInputSourceWrap
    {
        public static void __Register(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TouchScript.InputSources.InputSource);
			// Counts 0, 4, 1, 1 match the four methods, one getter and one setter registered
			// below.
			Utils.BeginObjectRegister(type, L, translator, 0, 4, 1, 1);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateInput", _m_UpdateInput);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateResolution", _m_UpdateResolution);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelPointer", _m_CancelPointer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "INTERNAL_DiscardPointer", _m_INTERNAL_DiscardPointer);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CoordinatesRemapper", _g_get_CoordinatesRemapper);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CoordinatesRemapper", _s_set_CoordinatesRemapper);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance is still installed, so calling InputSource(...) from Lua reaches it
		    // and gets an error rather than a missing-call failure.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                
                // Raises on every call, whatever arguments Lua passed; no instance is created
                // here.
                return LuaAPI.luaL_error(L, "TouchScript.InputSources.InputSource does not have a constructor!");
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateInput(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // The receiver comes from index 1; a wrong type fails the cast and is reported as
			    // a Lua error.
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
            
                    
                    // The bool result is pushed as one Lua boolean.
                    var gen_ret = gen_to_be_invoked.UpdateInput(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateResolution(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
                {
                    
                    // Returns no values to Lua.
                    gen_to_be_invoked.UpdateResolution(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CancelPointer(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
                {
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    // The same lua_toboolean rule applies: nil or an absent third argument means
                    // false, anything but nil and false means true.
                    bool shouldReturnPointer = LuaAPI.lua_toboolean(L, 3);
                    
                        // The bool from CancelPointer is the one value Lua receives.
                        var gen_ret = gen_to_be_invoked.CancelPointer( pointer, shouldReturnPointer );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_INTERNAL_DiscardPointer(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
                {
                    // Slot 2 is converted to Pointer, and nothing is pushed after the call.
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    
                    gen_to_be_invoked.INTERNAL_DiscardPointer( pointer );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CoordinatesRemapper(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
                // The interface-typed value is pushed through PushAny as one result.
                translator.PushAny(L, gen_to_be_invoked.CoordinatesRemapper);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CoordinatesRemapper(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputSource gen_to_be_invoked = (TouchScript.InputSources.InputSource)translator.FastGetCSObj(L, 1);
                // The new value is read from index 2 and converted to ICoordinatesRemapper; the
                // setter returns zero results.
                gen_to_be_invoked.CoordinatesRemapper = (TouchScript.InputSources.ICoordinatesRemapper)translator.GetObject(L, 2, typeof(TouchScript.InputSources.ICoordinatesRemapper));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
	}
}
