/*
 * Exposes the static helpers of TouchScript.Utils.PointerUtils to Lua through xLua. __Register
 * sets up an empty instance side and a class table of static functions. Each function is a
 * native-callable callback that receives only the Lua state pointer. It looks up the
 * ObjectTranslator for that state, converts the Lua arguments on the stack into C# values and
 * calls the PointerUtils method. It then pushes the results back and returns how many it pushed.
 * Any C# exception is turned into a Lua error instead of crossing into native code.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class TouchScriptUtilsPointerUtilsWrap
    {
        
        /// <summary>
        /// Zeros and nulls go to the object-register calls because no instance members are exposed.
        /// The class register then attaches each static function under its C# name to the class
        /// table (Utils.CLS_IDX). __CreateInstance is the constructor callback, and
        /// EndClassRegister closes the table after all RegisterFunc calls.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is found from the state pointer, the same lookup every callback below
			// repeats, because static callbacks get nothing but L.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TouchScript.Utils.PointerUtils);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 7, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "IsPointerOnTarget", _m_IsPointerOnTarget_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "PressedButtonsToString", _m_PressedButtonsToString_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ButtonsToString", _m_ButtonsToString_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "DownPressedButtons", _m_DownPressedButtons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "PressDownButtons", _m_PressDownButtons_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "UpPressedButtons", _m_UpPressedButtons_xlua_st_);
            
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		/// <summary>
		/// MonoPInvokeCallback marks the method so native Lua can call it where code is compiled
		/// ahead of time. It must match the lua_CSFunction delegate: take the state and return the
		/// result count.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Using PointerUtils as a constructor from Lua always raises this Lua error.
            // luaL_error does not return normally, and its int only satisfies the callback
            // signature.
            return LuaAPI.luaL_error(L, "TouchScript.Utils.PointerUtils does not have a constructor!");
        }
        
		
        
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsPointerOnTarget_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The argument count on the Lua stack, combined with the Assignable type checks,
                // chooses the overload. For example, a call with one Pointer goes to the first
                // branch, and a call with an IPointer and a Transform goes to the second.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Branches are tried in order and the first whose count and types match wins. The
                // concrete Pointer type is tested for the one-argument form.
                if(gen_param_count == 1&& translator.Assignable<TouchScript.Pointers.Pointer>(L, 1)) 
                {
                    TouchScript.Pointers.Pointer gen_param0 = (TouchScript.Pointers.Pointer)translator.GetObject(L, 1, typeof(TouchScript.Pointers.Pointer));
                    
                        var gen_ret = TouchScript.Utils.PointerUtils.IsPointerOnTarget( gen_param0 );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    // The return value is the number of Lua results pushed, here only the boolean.
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<TouchScript.Pointers.IPointer>(L, 1)&& translator.Assignable<UnityEngine.Transform>(L, 2)) 
                {
                    TouchScript.Pointers.IPointer _pointer = (TouchScript.Pointers.IPointer)translator.GetObject(L, 1, typeof(TouchScript.Pointers.IPointer));
                    UnityEngine.Transform _target = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    
                        var gen_ret = TouchScript.Utils.PointerUtils.IsPointerOnTarget( _pointer, _target );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<TouchScript.Pointers.IPointer>(L, 1)&& translator.Assignable<UnityEngine.Transform>(L, 2)) 
                {
                    TouchScript.Pointers.IPointer _pointer = (TouchScript.Pointers.IPointer)translator.GetObject(L, 1, typeof(TouchScript.Pointers.IPointer));
                    UnityEngine.Transform _target = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    TouchScript.Hit.HitData _hit;
                    
                    
                        var gen_ret = TouchScript.Utils.PointerUtils.IsPointerOnTarget( _pointer, _target, out _hit );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                        // The out parameter is pushed after the boolean, so a Lua caller receives
                        // both values, as in ok, hit = ...
                        translator.Push(L, _hit);
                        
                    
                    
                    
                    // Two results were pushed, the boolean and the HitData, so the count is 2.
                    return 2;
                }
                
            }
            catch(System.Exception gen_e) {
                // An exception from argument conversion or from the called method becomes a Lua
                // error whose message includes the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Control reaches here only when no branch matched, for example three arguments or a
            // second argument that is not a Transform.
            return LuaAPI.luaL_error(L, "invalid arguments to TouchScript.Utils.PointerUtils.IsPointerOnTarget!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PressedButtonsToString_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<TouchScript.Pointers.Pointer.PointerButtonState>(L, 1)) 
                {
                    // The button-state value is read through the translator's typed Get with an
                    // out parameter rather than GetObject.
                    TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                    
                        var gen_ret = TouchScript.Utils.PointerUtils.PressedButtonsToString( buttons );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    return 1;
                }
                // The two-argument form takes a caller-supplied StringBuilder as its second
                // argument.
                if(gen_param_count == 2&& translator.Assignable<TouchScript.Pointers.Pointer.PointerButtonState>(L, 1)&& translator.Assignable<System.Text.StringBuilder>(L, 2)) 
                {
                    TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                    System.Text.StringBuilder _result = (System.Text.StringBuilder)translator.GetObject(L, 2, typeof(System.Text.StringBuilder));
                    
                    TouchScript.Utils.PointerUtils.PressedButtonsToString( buttons, _result );
                    
                    
                    // This overload returns nothing, so no value is pushed and the count is 0.
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when neither the one-argument nor the StringBuilder form matched.
            return LuaAPI.luaL_error(L, "invalid arguments to TouchScript.Utils.PointerUtils.PressedButtonsToString!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ButtonsToString_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& translator.Assignable<TouchScript.Pointers.Pointer.PointerButtonState>(L, 1)) 
                {
                    TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                    
                        var gen_ret = TouchScript.Utils.PointerUtils.ButtonsToString( buttons );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    return 1;
                }
                // Same two-form dispatch as PressedButtonsToString: one button-state argument
                // returns a string, and the StringBuilder form returns nothing.
                if(gen_param_count == 2&& translator.Assignable<TouchScript.Pointers.Pointer.PointerButtonState>(L, 1)&& translator.Assignable<System.Text.StringBuilder>(L, 2)) 
                {
                    TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                    System.Text.StringBuilder _result = (System.Text.StringBuilder)translator.GetObject(L, 2, typeof(System.Text.StringBuilder));
                    
                    TouchScript.Utils.PointerUtils.ButtonsToString( buttons, _result );
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to TouchScript.Utils.PointerUtils.ButtonsToString!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DownPressedButtons_xlua_st_(RealStatePtr L)
        {
            // This method has a single signature, so the argument count and type are not checked.
            // Argument 1 is read directly, and any exception while reading it or in the call is
            // reported through the catch below.
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                
                    var gen_ret = TouchScript.Utils.PointerUtils.DownPressedButtons( buttons );
                    // The returned button state is pushed through the translator as one Lua
                    // result.
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PressDownButtons_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Same unchecked single-argument pattern as DownPressedButtons: read argument 1, call,
            // push one result.
            TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                
                    var gen_ret = TouchScript.Utils.PointerUtils.PressDownButtons( buttons );
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpPressedButtons_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Same pattern again: argument 1 is the button state, and the converted result is the
            // only value returned to Lua.
            TouchScript.Pointers.Pointer.PointerButtonState buttons;translator.Get(L, 1, out buttons);
                
                    var gen_ret = TouchScript.Utils.PointerUtils.UpPressedButtons( buttons );
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
