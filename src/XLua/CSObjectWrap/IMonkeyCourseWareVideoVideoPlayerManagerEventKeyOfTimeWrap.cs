/*
 * Exposes the EventKeyOfTime type to Lua through xLua. __Register installs a no-argument
 * constructor and getter/setter pairs for EventId, EventTime and NeedPause on the Lua state L.
 * Each callback then moves one value between the Lua stack and the C# object. Every callback looks
 * up the ObjectTranslator for L and reads the target object from stack slot 1. Setters also read
 * the new value from slot 2. Any C# exception is turned into a Lua error carrying the exception
 * text instead of propagating out of the callback.
 */
using UnityEngine;
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class IMonkeyCourseWareVideoVideoPlayerManagerEventKeyOfTimeWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            System.Type type = typeof(IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime);
            // The counts after the translator are the numbers of metamethods, methods, getters and
            // setters about to be registered (0, 0, 3, 3). They must stay in step with the
            // RegisterFunc calls below, so adding a property means raising both getter and setter
            // counts.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 3, 3, -1);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EventId", _g_get_EventId);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EventTime", _g_get_EventTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NeedPause", _g_get_NeedPause);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EventId", _s_set_EventId);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EventTime", _s_set_EventTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NeedPause", _s_set_NeedPause);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            // Registers the class table with __CreateInstance as its constructor and no static
            // getters or setters.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback lets this method be handed to native Lua as a plain function pointer
        /// in ahead-of-time compiled builds such as IL2CPP.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class from Lua leaves the class itself at slot 1, so a stack height
                // of exactly 1 means no constructor arguments. Any other count falls through to
                // the invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime result = new IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EventId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj fetches the C# object at slot 1. If that slot holds something else
                // or nothing, the cast or the property read throws, and the catch reports it as a
                // Lua error.
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, target.EventId);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // One value was pushed, so returning 1 tells Lua it has a single result.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EventTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                // EventTime goes out as a Lua number, which is a double, so reading it loses no
                // precision.
                LuaAPI.lua_pushnumber(L, target.EventTime);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NeedPause(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, target.NeedPause);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EventId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                // xlua_tointeger reads slot 2 as an integer. The setter returns 0 because it
                // pushes nothing back.
                target.EventId = LuaAPI.xlua_tointeger(L, 2);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_EventTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                // Lua numbers are doubles, so the value is narrowed to float here. For example,
                // 0.1 is stored as the nearest float, and reading it back yields about 0.100000001
                // rather than 0.1.
                target.EventTime = (float)LuaAPI.lua_tonumber(L, 2);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NeedPause(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime target = (IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime)translator.FastGetCSObj(L, 1);
                // This follows Lua truthiness: only nil and false give false, so passing 0 from
                // Lua sets NeedPause to true.
                target.NeedPause = LuaAPI.lua_toboolean(L, 2);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
