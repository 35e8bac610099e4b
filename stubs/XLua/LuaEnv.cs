// Stands in for XLua's LuaEnv: a Lua 5.4 state (KeraLua) with the CS table, the wraps and the custom loaders.
using System;
using System.Collections.Generic;
using KeraLua;

namespace XLua
{
    public partial class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        /// <summary>Called by the generated registration list (XLuaGenAutoRegister): each new LuaEnv runs initer.</summary>
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer) => initers.Add(initer);

        const string Boot = @"
local ERR, rindex, rnewindex, rsindex, rsnewindex, findtype, eq, tostr, loader, gc = ...
local B = {}
local function check(...)
  if ... == ERR then error((select(2, ...)), 0) end
  return ...
end
function B.wrap(f) return function(...) return check(f(...)) end end
rindex, rnewindex, rsindex, rsnewindex, findtype, eq, tostr, loader =
  B.wrap(rindex), B.wrap(rnewindex), B.wrap(rsindex), B.wrap(rsnewindex), B.wrap(findtype), B.wrap(eq), B.wrap(tostr), B.wrap(loader)
function B.obj_meta(meta, methods, getters, setters)
  meta.__index = function(o, k)
    local m = methods[k]
    if m ~= nil then return m end
    local g = getters[k]
    if g ~= nil then return g(o) end
    return rindex(o, k)
  end
  meta.__newindex = function(o, k, v)
    local s = setters[k]
    if s ~= nil then s(o, v) else rnewindex(o, k, v) end
  end
  meta.__gc, meta.__eq, meta.__tostring, meta.__xlua = gc, eq, tostr, true
  return meta
end
function B.cls_table(cls, meta, getters, setters, tid)
  meta.__index = function(t, k)
    local g = getters[k]
    if g ~= nil then return g() end
    local v, keep = rsindex(tid, k)
    if keep then rawset(t, k, v) end
    return v
  end
  meta.__newindex = function(t, k, v)
    local s = setters[k]
    if s ~= nil then s(v) else rsnewindex(tid, k, v) end
  end
  return setmetatable(cls, meta)
end
function B.traceback(m) return debug.traceback(tostring(m), 2) end
local function ns(path)
  return setmetatable({}, {__index = function(t, k)
    if type(k) ~= 'string' then return nil end
    local p = path and path .. '.' .. k or k
    local v = findtype(p)
    if v == nil then v = ns(p) end
    rawset(t, k, v)
    return v
  end})
end
CS = ns(nil)
table.insert(package.searchers, 2, function(name)
  local bytes, path = loader(name)
  if bytes == nil then return 'no custom loader gave ' .. name end
  local f, e = load(bytes, '@' .. path)
  if f == nil then error(e, 0) end
  return f, path
end)
return B
";

        readonly KeraLua.Lua lua;
        readonly ObjectTranslator translator;
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaEnv()
        {
            lua = new KeraLua.Lua(true) { Encoding = System.Text.Encoding.UTF8 };
            translator = new ObjectTranslator(lua);
            // XLua's generator has a partial ObjectTranslator hold an instance of the registration list, so that its
            // static constructor (AddIniter) runs; a partial class cannot cross into this assembly, so it is run here.
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var register = a.GetType("XLua.CSObjectWrap.XLua_Gen_Initer_Register__", false);
                if (register != null) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(register.TypeHandle);
            }
            foreach (var initer in initers) initer(this, translator);
            translator.Boot(Boot, Load);
        }

        public void AddLoader(CustomLoader loader) => loaders.Add(loader);

        int Load(IntPtr L)
        {
            var s = KeraLua.Lua.FromIntPtr(L);
            string name = s.ToString(1, false);
            foreach (var loader in loaders)
            {
                string path = name;
                var bytes = loader(ref path);
                if (bytes == null) continue;
                s.PushBuffer(bytes);
                s.PushString(path);
                return 2;
            }
            return 0;
        }

        /// <summary>Runs chunk (with env as its _ENV if given) and returns its results as C# values.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int top = lua.GetTop();
            translator.PushBootField("traceback");
            if (lua.LoadString(chunk, chunkName) != LuaStatus.OK) Fail(top);
            if (env != null)
            {
                translator.Push(lua.Handle, env);
                lua.SetUpValue(-2, 1);
            }
            if (lua.PCall(0, -1, top + 1) != LuaStatus.OK) Fail(top);
            var results = new object[lua.GetTop() - top - 1];
            for (int i = 0; i < results.Length; i++)
                results[i] = translator.GetObject(lua.Handle, top + 2 + i, typeof(object));
            lua.SetTop(top);
            return results;
        }

        void Fail(int top)
        {
            string msg = lua.ToString(-1, false);
            lua.SetTop(top);
            throw new LuaException(msg);
        }

        /// <summary>
        /// Releases the translator and the Lua state without further checks; XLua's own Dispose
        /// instead throws an InvalidOperationException while C# delegates still hold Lua functions
        /// from this state.
        /// </summary>
        public void Dispose()
        {
            translator.Close();
            lua.Dispose();
        }
    }
}
