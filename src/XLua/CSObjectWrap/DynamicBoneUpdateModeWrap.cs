/*
 * Binds the DynamicBone.UpdateMode enum for Lua as a class table of the Normal, AnimatePhysics,
 * UnscaledTime and Default constants, along with a __CastFrom function that accepts an integer or
 * one of those names. Registration runs in two phases. Object registration adds no instance
 * members, and class registration then fills the static table that Lua reads the constants from.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class DynamicBoneUpdateModeWrap 
    {
        public static void __Register(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(DynamicBone.UpdateMode), L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(typeof(DynamicBone.UpdateMode), L, translator, null, null, null, null, null);

            // The 5 covers the four mode constants plus __CastFrom, which is registered after
            // them.
            Utils.BeginClassRegister(typeof(DynamicBone.UpdateMode), L, null, 5, 0, 0);
			
            Utils.RegisterObject(L, translator, -4, "Normal", DynamicBone.UpdateMode.Normal);
            Utils.RegisterObject(L, translator, -4, "AnimatePhysics", DynamicBone.UpdateMode.AnimatePhysics);
            Utils.RegisterObject(L, translator, -4, "UnscaledTime", DynamicBone.UpdateMode.UnscaledTime);
            Utils.RegisterObject(L, translator, -4, "Default", DynamicBone.UpdateMode.Default);
            
			// __CastFrom is registered on the same class table as the constants, so Lua reaches it
			// through the same path.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(typeof(DynamicBone.UpdateMode), L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // There is no range check here: the C# enum cast accepts an integer outside the
                // declared members and pushes it as an UpdateMode anyway.
                translator.PushDynamicBoneUpdateMode(L, (DynamicBone.UpdateMode)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Each registered name is compared in turn, so "Default", for example, passes the
                // first three tests and is pushed as UpdateMode.Default, while an unlisted name
                // reaches the error below.
                if (LuaAPI.xlua_is_eq_str(L, 1, "Normal"))
                {
                    translator.PushDynamicBoneUpdateMode(L, DynamicBone.UpdateMode.Normal);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "AnimatePhysics"))
                {
                    translator.PushDynamicBoneUpdateMode(L, DynamicBone.UpdateMode.AnimatePhysics);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "UnscaledTime"))
                {
                    translator.PushDynamicBoneUpdateMode(L, DynamicBone.UpdateMode.UnscaledTime);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Default"))
                {
                    translator.PushDynamicBoneUpdateMode(L, DynamicBone.UpdateMode.Default);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for DynamicBone.UpdateMode!");
                }
            }
            else
            {
                // Non-number, non-string arguments end here, and luaL_error unwinds the Lua call
                // instead of returning a normal count.
                return LuaAPI.luaL_error(L, "invalid lua type for DynamicBone.UpdateMode! Expect number or string, got + " + lua_type);
            }

            // One result, the converted UpdateMode, is left on the stack for the Lua caller.
            return 1;
        }
        
        
        

		
		
		
    }
}
