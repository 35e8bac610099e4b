/*
 * Exposes TouchScript's TouchHandler to Lua via xLua in the same shape as the mouse wrapper.
 * __Register installs five instance methods, getters for CoordinatesRemapper and HasPointers, a
 * setter only for CoordinatesRemapper, and __CreateInstance as the constructor. Every callback
 * resolves the ObjectTranslator for the state, takes the receiver from stack index 1, calls into
 * TouchHandler and pushes at most one result. C# exceptions are caught in each callback and raised
 * as Lua errors with the exception text, so Lua code can trap them with pcall.
 */
#pragma warning disable 414,105,472

namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    using RealStatePtr = System.IntPtr;

    public class TouchScriptInputSourcesInputHandlersTouchHandlerWrap
    {
        public static void __Register(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TouchScript.InputSources.InputHandlers.TouchHandler);
			// Counts 0, 5, 2, 1 stand for five methods, two getters and one setter, matching the
			// registrations that follow.
			Utils.BeginObjectRegister(type, L, translator, 0, 5, 2, 1);
			
			// The string keys are the names Lua uses with colon syntax, e.g.
			// handler:UpdateInput().
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateInput", _m_UpdateInput);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateResolution", _m_UpdateResolution);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelPointer", _m_CancelPointer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Dispose", _m_Dispose);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "INTERNAL_DiscardPointer", _m_INTERNAL_DiscardPointer);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CoordinatesRemapper", _g_get_CoordinatesRemapper);
            // HasPointers has a getter only, so Lua can read it but there is no registered setter
            // for it.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasPointers", _g_get_HasPointers);
            
			// CoordinatesRemapper is the one writable property; its getter above and this setter
			// go to separate callbacks.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CoordinatesRemapper", _s_set_CoordinatesRemapper);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Calling TouchHandler(...) from Lua lands in __CreateInstance; no static fields are
		    // added.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Needs exactly six PointerDelegate-compatible values after the class table at
                // index 1. A top of 7 with, say, a number in slot 4 fails the Assignable check and
                // falls through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 7 && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 2) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 3) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 4) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 5) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 6) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 7))
                {
                    // GetDelegate turns each Lua value into a PointerDelegate, and the six are
                    // passed to the constructor in this order.
                    TouchScript.InputSources.PointerDelegate _beginDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 2);
                    TouchScript.InputSources.PointerDelegate _moveDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 3);
                    TouchScript.InputSources.PointerDelegate _endDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 4);
                    TouchScript.InputSources.PointerDelegate _cancelDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 5);
                    TouchScript.InputSources.PointerDelegate _discardDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 6);
                    TouchScript.InputSources.PointerDelegate _cancelPointerDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 7);
                    
                    var gen_ret = new TouchScript.InputSources.InputHandlers.TouchHandler(_beginDelegate, _moveDelegate, _endDelegate, _cancelDelegate, _discardDelegate, _cancelPointerDelegate);
                    // The new handler goes back to Lua as the single result of the call.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Any exception from delegate conversion or the constructor surfaces here as a Lua
                // error with the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Only reached when the argument count or a type check fails.
            return LuaAPI.luaL_error(L, "invalid arguments to TouchScript.InputSources.InputHandlers.TouchHandler constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateInput(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Receiver at index 1; a value of another type fails the cast, and the catch
			    // reports it as a Lua error.
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
            
                    
                    var gen_ret = gen_to_be_invoked.UpdateInput(  );
                    // One boolean result carries the return value of UpdateInput to Lua.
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
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                {
                    
                    // No result is pushed, so the Lua call returns nothing.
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
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                {
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    // nil or a missing third argument reads as false; any value other than nil and
                    // false reads as true.
                    bool shouldReturnToPool = LuaAPI.lua_toboolean(L, 3);
                    
                        // The bool from CancelPointer is pushed, giving one Lua result.
                        var gen_ret = gen_to_be_invoked.CancelPointer( pointer, shouldReturnToPool );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Dispose(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                {
                    
                    // Dispose runs on the C# object; nothing is pushed back.
                    gen_to_be_invoked.Dispose(  );
                    
                    
                    
                    return 0;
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
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                {
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    
                    // The pointer from slot 2 is passed through with no result returned.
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
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                // The declared type is an interface, so the value goes through PushAny.
                translator.PushAny(L, gen_to_be_invoked.CoordinatesRemapper);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_HasPointers(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                // The property is read at each access, so Lua sees its value at that moment.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.HasPointers);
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
			    TouchScript.InputSources.InputHandlers.TouchHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.TouchHandler)translator.FastGetCSObj(L, 1);
                // The value to assign is at index 2; nothing is pushed, hence the zero result
                // count.
                gen_to_be_invoked.CoordinatesRemapper = (TouchScript.InputSources.ICoordinatesRemapper)translator.GetObject(L, 2, typeof(TouchScript.InputSources.ICoordinatesRemapper));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
	}
}
