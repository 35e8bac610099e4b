/*
 * Registers Extends with Lua only as a class table. It has no instance metamethods, methods,
 * getters or setters, so every object count is zero, and scripts cannot construct it.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class ComMimedorUnityCoreUtilityExtendsWrap 
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Com.Mimedor.Unity.Core.Utility.Extends);

            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
            
            
            
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructing Extends from Lua always raises this error. The class registration still
        /// needs a creator callback, so one is supplied that only fails.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            return LuaAPI.luaL_error(L, "Com.Mimedor.Unity.Core.Utility.Extends does not have a constructor!");
        }
        
		
		
		
		
    }
}
