/*
 * Makes the DynamicBone.FreezeAxis enum usable from Lua. __Register publishes its four values and
 * a __CastFrom function on the class table. __CastFrom reads its input from stack slot 1, converts
 * it to a FreezeAxis and pushes the result with the translator's PushDynamicBoneFreezeAxis.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class DynamicBoneFreezeAxisWrap 
    {
        public static void __Register(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(DynamicBone.FreezeAxis), L, translator, 0, 0, 0, 0, -1);
			
			
			
			
			Utils.EndObjectRegister(typeof(DynamicBone.FreezeAxis), L, translator, null, null, null, null, null);

            // The 5 counts the class fields set below: None, X, Y, Z and __CastFrom.
            Utils.BeginClassRegister(typeof(DynamicBone.FreezeAxis), L, null, 5, 0, 0);
			
            Utils.RegisterObject(L, translator, -4, "None", DynamicBone.FreezeAxis.None);
            Utils.RegisterObject(L, translator, -4, "X", DynamicBone.FreezeAxis.X);
            Utils.RegisterObject(L, translator, -4, "Y", DynamicBone.FreezeAxis.Y);
            Utils.RegisterObject(L, translator, -4, "Z", DynamicBone.FreezeAxis.Z);
            
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(typeof(DynamicBone.FreezeAxis), L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // Numbers are checked first and cast without validation, so any integer is accepted
            // and pushed even if it names no FreezeAxis member.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushDynamicBoneFreezeAxis(L, (DynamicBone.FreezeAxis)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are tested in declaration order, and a string that names none of the four
                // members falls through to the error branch.
                if (LuaAPI.xlua_is_eq_str(L, 1, "None"))
                {
                    translator.PushDynamicBoneFreezeAxis(L, DynamicBone.FreezeAxis.None);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "X"))
                {
                    translator.PushDynamicBoneFreezeAxis(L, DynamicBone.FreezeAxis.X);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Y"))
                {
                    translator.PushDynamicBoneFreezeAxis(L, DynamicBone.FreezeAxis.Y);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Z"))
                {
                    translator.PushDynamicBoneFreezeAxis(L, DynamicBone.FreezeAxis.Z);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for DynamicBone.FreezeAxis!");
                }
            }
            else
            {
                // Any other argument type, such as a table, boolean or nil, raises this error with
                // the Lua type appended to the message.
                return LuaAPI.luaL_error(L, "invalid lua type for DynamicBone.FreezeAxis! Expect number or string, got + " + lua_type);
            }

            // This is reached only after one of the branches above has pushed a value, so the
            // single return value is the converted FreezeAxis.
            return 1;
        }
        
        
        

		
		
		
    }
}
