/*
 * Exposes the static helpers of TouchScript.Utils.TransformUtils to Lua through xLua, following
 * the same registration and callback pattern as the PointerUtils wrapper. Each callback reads a
 * Transform and, where needed, a Vector3 from fixed stack positions. It calls the matching
 * TransformUtils method and pushes one result, converting exceptions into Lua errors. None of
 * these functions checks argument counts or types before reading.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class TouchScriptUtilsTransformUtilsWrap
    {
        
        /// <summary>
        /// No instance members are registered, so the object side is empty. The class side gets the
        /// four static functions plus __CreateInstance, which only raises an error.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(TouchScript.Utils.TransformUtils);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 5, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GlobalToLocalPosition", _m_GlobalToLocalPosition_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GlobalToLocalDirection", _m_GlobalToLocalDirection_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GlobalToLocalVector", _m_GlobalToLocalVector_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetHeirarchyPath", _m_GetHeirarchyPath_xlua_st_);
            
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            // Calling TransformUtils as a constructor from Lua raises this Lua error.
            return LuaAPI.luaL_error(L, "TouchScript.Utils.TransformUtils does not have a constructor!");
        }
        
		
        
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GlobalToLocalPosition_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Argument 1 is taken as the Transform through GetObject and a cast.
                UnityEngine.Transform _t = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
            // Argument 2 is read into a Vector3 struct through the typed Get overload.
            UnityEngine.Vector3 _globalposition;translator.Get(L, 2, out _globalposition);
                
                    var gen_ret = TouchScript.Utils.TransformUtils.GlobalToLocalPosition( _t, _globalposition );
                    // The Vector3 result goes back through the translator's Vector3-specific push,
                    // giving one Lua result.
                    translator.PushUnityEngineVector3(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GlobalToLocalDirection_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.Transform _t = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
            // Same layout as GlobalToLocalPosition: Transform at argument 1, Vector3 at argument
            // 2.
            UnityEngine.Vector3 _globaldirection;translator.Get(L, 2, out _globaldirection);
                
                    var gen_ret = TouchScript.Utils.TransformUtils.GlobalToLocalDirection( _t, _globaldirection );
                    translator.PushUnityEngineVector3(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GlobalToLocalVector_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.Transform _t = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
            // Again the Vector3 is argument 2, and the result is a single Vector3 pushed back to
            // Lua.
            UnityEngine.Vector3 _globalvector;translator.Get(L, 2, out _globalvector);
                
                    var gen_ret = TouchScript.Utils.TransformUtils.GlobalToLocalVector( _t, _globalvector );
                    translator.PushUnityEngineVector3(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetHeirarchyPath_xlua_st_(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // This function takes only the Transform, so nothing beyond argument 1 is read.
                UnityEngine.Transform _t = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
                
                    var gen_ret = TouchScript.Utils.TransformUtils.GetHeirarchyPath( _t );
                    // The path comes back to Lua as a string, one result.
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                // An exception from reading the Transform or from the call becomes a Lua error
                // carrying the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
