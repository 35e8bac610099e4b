/*
 * Exposes DisplayFPS to Lua scripts with three read and write members, each crossing the boundary
 * as a different Lua type. IsShow travels as a boolean, showFps as an integer and fpsS2 as a
 * number. __Register installs the accessors and a constructor that takes no arguments. Each
 * callback takes the instance from stack slot 1 and, for setters, the value from slot 2, and turns
 * any C# exception into a Lua error.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class ComMimedorUnityCoreUtilityDisplayFPSWrap 
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Com.Mimedor.Unity.Core.Utility.DisplayFPS);

            // Three getters and three setters are registered below, matching the last two counts.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 3, 3);
            
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsShow", _g_get_IsShow);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "showFps", _g_get_showFps);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "fpsS2", _g_get_fpsS2);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsShow", _s_set_IsShow);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "showFps", _s_set_showFps);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "fpsS2", _s_set_fpsS2);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null, null,
			    null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Only a stack of exactly one value, the callee, builds a new DisplayFPS. Any call that
        /// passes arguments ends in the invalid-arguments error below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaDLL.lua_gettop(L) == 1)
                {
                    
                    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_ret = new Com.Mimedor.Unity.Core.Utility.DisplayFPS();
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.luaL_error(L, "invalid arguments to Com.Mimedor.Unity.Core.Utility.DisplayFPS constructor!");
            
        }
        
		
        /// <summary>
        /// Pushes IsShow as a real Lua boolean, so scripts can test it directly in an if.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_IsShow(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                    LuaDLL.lua_pushboolean(L, gen_to_be_invoked.IsShow);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// showFps goes through xlua_pushinteger, so Lua sees an integer value, not a float.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_showFps(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                    LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.showFps);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The float field is widened to a double when pushed. A stored 0.1f therefore reads in Lua
        /// as 0.10000000149011612, not 0.1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_fpsS2(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                    LuaAPI.lua_pushnumber(L, gen_to_be_invoked.fpsS2);
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        
		
        
        /// <summary>
        /// lua_toboolean follows Lua truthiness: only nil and false give false. Assigning 0 from a
        /// script therefore sets IsShow to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_IsShow(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsShow = LuaAPI.lua_toboolean(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_showFps(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.showFps = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// lua_tonumber returns a double, and the cast narrows it to float. Assigning 0.1 stores
        /// the nearest float, which the getter then reads back as 0.10000000149011612.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_fpsS2(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Com.Mimedor.Unity.Core.Utility.DisplayFPS gen_to_be_invoked = (Com.Mimedor.Unity.Core.Utility.DisplayFPS)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.fpsS2 = (float)LuaAPI.lua_tonumber(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaDLL.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
