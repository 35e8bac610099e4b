/*
 * Exposes the TouchScript MouseHandler type to Lua through xLua. __Register fills the instance
 * metatable with six methods, plus a getter and a setter each for CoordinatesRemapper and
 * EmulateSecondMousePointer. It also installs __CreateInstance as the constructor on the class
 * table. Each callback follows the same path: find the ObjectTranslator for the Lua state, read
 * the target from stack index 1, convert the other arguments, call the C# member and push any
 * result. The int returned is the number of Lua results pushed, and any C# exception is caught and
 * raised again as a Lua error carrying the exception text.
 */
#pragma warning disable 414,105,472

namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;
    using RealStatePtr = System.IntPtr;

    /// <summary>
    /// Has only static members, so it serves as a holder for the callbacks that __Register hands to
    /// xLua.
    /// </summary>
    public class TouchScriptInputSourcesInputHandlersMouseHandlerWrap
    {
        /// <summary>
        /// Everything registered here is tied to the ObjectTranslator found for the given Lua
        /// state, so the call is needed once per state before Lua can reach MouseHandler members.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TouchScript.InputSources.InputHandlers.MouseHandler);
			// The trailing counts (0, 6, 2, 2) match the method, getter and setter registrations
			// below; adding or removing a member means updating the matching count.
			Utils.BeginObjectRegister(type, L, translator, 0, 6, 2, 2);
			
			// Each string is the key Lua code uses, e.g. handler:CancelMousePointer() dispatches
			// to _m_CancelMousePointer.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelMousePointer", _m_CancelMousePointer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateInput", _m_UpdateInput);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateResolution", _m_UpdateResolution);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelPointer", _m_CancelPointer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Dispose", _m_Dispose);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "INTERNAL_DiscardPointer", _m_INTERNAL_DiscardPointer);
			
			
			// Getters and setters share property names, so reading handler.CoordinatesRemapper and
			// assigning to it route to different callbacks.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CoordinatesRemapper", _g_get_CoordinatesRemapper);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EmulateSecondMousePointer", _g_get_EmulateSecondMousePointer);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CoordinatesRemapper", _s_set_CoordinatesRemapper);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EmulateSecondMousePointer", _s_set_EmulateSecondMousePointer);
            
			// Closes the instance registration begun above, so every instance RegisterFunc has to
			// sit between the Begin and End calls.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the handler for calling the class table, so
		    // MouseHandler(...) in Lua ends up in it; the zeros mean no static getters or setters
		    // are added.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		
        /// <summary>
        /// The attribute lets the static method be handed to native code as a lua_CSFunction under
        /// ahead-of-time compilation.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The class table sits at index 1, so six delegate arguments make a stack top of
                // 7. For example, MouseHandler(b, m, e, c, d, cp) passes only if slots 2 to 7 can
                // all become PointerDelegate; otherwise control falls through to the
                // invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 7 && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 2) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 3) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 4) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 5) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 6) && translator.Assignable<TouchScript.InputSources.PointerDelegate>(L, 7))
                {
                    // Slots map in order to the begin, move, end, cancel, discard and
                    // cancel-pointer callbacks of the constructor.
                    TouchScript.InputSources.PointerDelegate _beginDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 2);
                    TouchScript.InputSources.PointerDelegate _moveDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 3);
                    TouchScript.InputSources.PointerDelegate _endDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 4);
                    TouchScript.InputSources.PointerDelegate _cancelDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 5);
                    TouchScript.InputSources.PointerDelegate _discardDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 6);
                    TouchScript.InputSources.PointerDelegate _cancelPointerDelegate = translator.GetDelegate<TouchScript.InputSources.PointerDelegate>(L, 7);
                    
                    var gen_ret = new TouchScript.InputSources.InputHandlers.MouseHandler(_beginDelegate, _moveDelegate, _endDelegate, _cancelDelegate, _discardDelegate, _cancelPointerDelegate);
                    // Pushes the new handler to Lua and reports one result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error that unwinds out of this call, so the returned
                // value only satisfies the C# signature; the message carries the full exception
                // text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count or types do not match, e.g. passing five delegates gives a
            // top of 6.
            return LuaAPI.luaL_error(L, "invalid arguments to TouchScript.InputSources.InputHandlers.MouseHandler constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CancelMousePointer(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Index 1 is the receiver of a colon call; a value of another type makes the cast
			    // throw, and the catch turns that into a Lua error.
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                {
                    
                    gen_to_be_invoked.CancelMousePointer(  );
                    
                    
                    
                    // Zero results, so the Lua call returns nothing.
                    return 0;
                }
                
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
            
                    
                    // The bool from UpdateInput is pushed as a Lua boolean, giving one return
                    // value.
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                {
                    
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                {
                    // Slot 2 is converted to Pointer directly; no Assignable check runs first.
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    // lua_toboolean treats nil and false as false and any other value as true, so
                    // handler:CancelPointer(p) passes false and handler:CancelPointer(p, 0) passes
                    // true.
                    bool shouldReturnToPool = LuaAPI.lua_toboolean(L, 3);
                    
                        // The bool result is pushed, so Lua gets exactly one value back.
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                {
                    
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                {
                    TouchScript.Pointers.Pointer pointer = (TouchScript.Pointers.Pointer)translator.GetObject(L, 2, typeof(TouchScript.Pointers.Pointer));
                    
                    // The pointer is converted the same way as in CancelPointer, and nothing is
                    // pushed back.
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                // PushAny is used because the property's declared type is an interface, so the
                // value goes through the translator's general push path.
                translator.PushAny(L, gen_to_be_invoked.CoordinatesRemapper);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EmulateSecondMousePointer(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                // The bool property maps straight to a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.EmulateSecondMousePointer);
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
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                // In a setter call the new value sits at index 2. It is converted to
                // ICoordinatesRemapper before assignment, and zero results are returned.
                gen_to_be_invoked.CoordinatesRemapper = (TouchScript.InputSources.ICoordinatesRemapper)translator.GetObject(L, 2, typeof(TouchScript.InputSources.ICoordinatesRemapper));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EmulateSecondMousePointer(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    TouchScript.InputSources.InputHandlers.MouseHandler gen_to_be_invoked = (TouchScript.InputSources.InputHandlers.MouseHandler)translator.FastGetCSObj(L, 1);
                // Uses lua_toboolean, so assigning nil turns emulation off and assigning any
                // non-false value, such as 0, turns it on.
                gen_to_be_invoked.EmulateSecondMousePointer = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
	}
}
