/*
 * Exposes LoadCustomAssetResourceManager to Lua through xLua. __Register installs a no-argument
 * constructor, the methods StartLoadTextureWWWCor and GetTexture2DAction, and a getter and setter
 * for TextureData. Each callback looks up the ObjectTranslator for L and takes the target object
 * from stack slot 1 and any argument from slot 2. It then calls the C# member and pushes the
 * result, if there is one. C# exceptions are reported to the Lua caller as errors carrying the
 * exception text.
 */
using UnityEngine;
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class LoadCustomAssetResourceManagerWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            System.Type type = typeof(LoadCustomAssetResourceManager);
            // The counts are 0 metamethods, 2 methods, 1 getter and 1 setter, matching the
            // RegisterFunc calls that follow. Exposing another member requires raising the
            // matching count.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 1, 1, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartLoadTextureWWWCor", _m_StartLoadTextureWWWCor);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTexture2DAction", _m_GetTexture2DAction);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TextureData", _g_get_TextureData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TextureData", _s_set_TextureData);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a call with no extra arguments, where the class alone sits at slot 1,
                // constructs an instance. Anything else reaches the invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    LoadCustomAssetResourceManager result = new LoadCustomAssetResourceManager();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to LoadCustomAssetResourceManager constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_StartLoadTextureWWWCor(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LoadCustomAssetResourceManager target = (LoadCustomAssetResourceManager)translator.FastGetCSObj(L, 1);
                // The path is taken from slot 2 as a string. The wrapper returns 0, so Lua
                // receives no value from starting the load.
                string path = LuaAPI.lua_tostring(L, 2);
                target.StartLoadTextureWWWCor(path);
                return 0;
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetTexture2DAction(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LoadCustomAssetResourceManager target = (LoadCustomAssetResourceManager)translator.FastGetCSObj(L, 1);
                Texture2D result = target.GetTexture2DAction();
                // translator.Push wraps the returned Texture2D so Lua holds a reference to that
                // same Unity object.
                translator.Push(L, result);
                return 1;
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TextureData(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LoadCustomAssetResourceManager target = (LoadCustomAssetResourceManager)translator.FastGetCSObj(L, 1);
                // The setter fills TextureData from lua_tobytes, so it holds raw bytes.
                // lua_pushstring hands those bytes back as a Lua string rather than as decoded
                // text.
                LuaAPI.lua_pushstring(L, target.TextureData);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TextureData(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LoadCustomAssetResourceManager target = (LoadCustomAssetResourceManager)translator.FastGetCSObj(L, 1);
                // Slot 2 is read as the bytes of a Lua string, not as text. The setter returns 0
                // because it pushes nothing.
                target.TextureData = LuaAPI.lua_tobytes(L, 2);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
