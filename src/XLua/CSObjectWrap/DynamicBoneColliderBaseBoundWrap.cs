/*
 * Exposes the DynamicBoneColliderBase.Bound enum to Lua as a class table that holds its Outside
 * and Inside values and a __CastFrom converter. __Register builds that table for one Lua state.
 * Lua later calls __CastFrom to turn a number or a member name into a Bound, which is pushed back
 * onto the stack.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class DynamicBoneColliderBaseBoundWrap 
    {
        public static void __Register(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The zero counts here and the nulls passed to EndObjectRegister mean this wrapper
            // gives Bound values no instance methods, getters or setters.
            Utils.BeginObjectRegister(typeof(DynamicBoneColliderBase.Bound), L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(typeof(DynamicBoneColliderBase.Bound), L, translator, null, null, null, null, null);

            // The 3 equals the entries registered below: the two values plus __CastFrom.
            Utils.BeginClassRegister(typeof(DynamicBoneColliderBase.Bound), L, null, 3, 0, 0);
			
            Utils.RegisterObject(L, translator, -4, "Outside", DynamicBoneColliderBase.Bound.Outside);
            Utils.RegisterObject(L, translator, -4, "Inside", DynamicBoneColliderBase.Bound.Inside);
            
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(typeof(DynamicBoneColliderBase.Bound), L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // lua_type reports the stored type without coercion, so a numeric string such as "1"
            // takes the string branch and fails there.
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushDynamicBoneColliderBaseBound(L, (DynamicBoneColliderBase.Bound)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                if (LuaAPI.xlua_is_eq_str(L, 1, "Outside"))
                {
                    translator.PushDynamicBoneColliderBaseBound(L, DynamicBoneColliderBase.Bound.Outside);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Inside"))
                {
                    translator.PushDynamicBoneColliderBaseBound(L, DynamicBoneColliderBase.Bound.Inside);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for DynamicBoneColliderBase.Bound!");
                }
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for DynamicBoneColliderBase.Bound! Expect number or string, got + " + lua_type);
            }

            // Exactly one value, the pushed Bound, is returned to Lua.
            return 1;
        }
        
        
        

		
		
		
    }
}
