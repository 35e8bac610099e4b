/*
 * Registers the DynamicBoneColliderBase.Direction enum with a Lua state so scripts can read X, Y
 * and Z as named values and convert other input with __CastFrom. __Register and __CastFrom each
 * look up the translator for the state they receive from ObjectTranslatorPool. For that reason,
 * __CastFrom should be called on a state that __Register has already set up.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class DynamicBoneColliderBaseDirectionWrap 
    {
        public static void __Register(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(DynamicBoneColliderBase.Direction), L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(typeof(DynamicBoneColliderBase.Direction), L, translator, null, null, null, null, null);

            // The field count of 4 matches the three axis values plus the __CastFrom function
            // registered after them.
            Utils.BeginClassRegister(typeof(DynamicBoneColliderBase.Direction), L, null, 4, 0, 0);
			
            // Index -4 refers to the class table that BeginClassRegister placed on the Lua stack.
            Utils.RegisterObject(L, translator, -4, "X", DynamicBoneColliderBase.Direction.X);
            Utils.RegisterObject(L, translator, -4, "Y", DynamicBoneColliderBase.Direction.Y);
            Utils.RegisterObject(L, translator, -4, "Z", DynamicBoneColliderBase.Direction.Z);
            
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(typeof(DynamicBoneColliderBase.Direction), L, translator);
        }

        
        /// <summary>
        /// The attribute lets native Lua code call this static method, which AOT platforms require
        /// for reverse P/Invoke.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast straight to Direction, and C# enum casts do not check range,
                // so a number that matches no declared member still yields a Direction value.
                translator.PushDynamicBoneColliderBaseDirection(L, (DynamicBoneColliderBase.Direction)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                if (LuaAPI.xlua_is_eq_str(L, 1, "X"))
                {
                    translator.PushDynamicBoneColliderBaseDirection(L, DynamicBoneColliderBase.Direction.X);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Y"))
                {
                    translator.PushDynamicBoneColliderBaseDirection(L, DynamicBoneColliderBase.Direction.Y);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Z"))
                {
                    translator.PushDynamicBoneColliderBaseDirection(L, DynamicBoneColliderBase.Direction.Z);
                }
                else
                {
                    // luaL_error raises a Lua error and does not return normally, so returning its
                    // result only satisfies the int signature.
                    return LuaAPI.luaL_error(L, "invalid string for DynamicBoneColliderBase.Direction!");
                }
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for DynamicBoneColliderBase.Direction! Expect number or string, got + " + lua_type);
            }

            return 1;
        }
        
        
        

		
		
		
    }
}
