// Stands in for XLua's LuaDLL: the Lua C API calls the generated wraps make, on Lua 5.4 through KeraLua.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>Marks a method handed to native Lua as a callback (no effect off AOT platforms).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public partial class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8,
    }

    // A class (not a namespace) so that `LuaDLL.x` inside namespace XLua.CSObjectWrap binds here,
    // and `XLua.LuaDLL.Lua` (the nested class) reaches the same statics.
    public partial class LuaDLL
    {
        public delegate int lua_CSFunction(IntPtr L);

        /// <summary>What luaL_error returns: the dispatcher turns it into a Lua error raised by Lua
        /// code, so no longjmp crosses managed frames.</summary>
        internal const int ErrorReturn = -1;

        public partial class Lua : LuaDLL { }

        static KeraLua.Lua S(IntPtr L) => KeraLua.Lua.FromIntPtr(L);

        public static int lua_gettop(IntPtr L) => S(L).GetTop();

        public static int luaL_error(IntPtr L, string message)
        {
            S(L).PushString(message);
            return ErrorReturn;
        }

        public static bool lua_isnil(IntPtr L, int index) => S(L).IsNil(index);

        public static LuaTypes lua_type(IntPtr L, int index) => (LuaTypes)(int)S(L).Type(index);

        public static void lua_pushboolean(IntPtr L, bool value) => S(L).PushBoolean(value);

        public static void lua_pushnumber(IntPtr L, double value) => S(L).PushNumber(value);

        public static void xlua_pushinteger(IntPtr L, int value) => S(L).PushInteger(value);

        public static void lua_pushstring(IntPtr L, string value)
        {
            if (value == null) S(L).PushNil(); else S(L).PushString(value);
        }

        public static void lua_pushstring(IntPtr L, byte[] value)
        {
            if (value == null) S(L).PushNil(); else S(L).PushBuffer(value);
        }

        public static bool lua_toboolean(IntPtr L, int index) => S(L).ToBoolean(index);

        public static double lua_tonumber(IntPtr L, int index) => S(L).ToNumber(index);

        public static int xlua_tointeger(IntPtr L, int index) => (int)S(L).ToInteger(index);

        public static string lua_tostring(IntPtr L, int index)
        {
            var s = S(L);
            var t = s.Type(index);
            return t == LuaType.String || t == LuaType.Number ? s.ToString(index, false) : null;
        }

        public static byte[] lua_tobytes(IntPtr L, int index)
        {
            var s = S(L);
            return s.Type(index) == LuaType.String ? s.ToBuffer(index, false) : null;
        }

        public static bool xlua_is_eq_str(IntPtr L, int index, string str)
            => S(L).Type(index) == LuaType.String && S(L).ToString(index, false) == str;
    }
}
