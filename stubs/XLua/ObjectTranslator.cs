// Stands in for XLua's ObjectTranslator and ObjectTranslatorPool: C# objects and values to and from the Lua stack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        /// <summary>The translator of the Lua state L belongs to (any of its threads).</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            var main = KeraLua.Lua.FromIntPtr(L)?.MainThread?.Handle ?? L;
            lock (translators) return translators.TryGetValue(main, out var t) ? t : null;
        }

        internal void Add(IntPtr L, ObjectTranslator t) { lock (translators) translators[L] = t; }
        internal void Remove(IntPtr L) { lock (translators) translators.Remove(L); }
    }

    /// <summary>A Lua table held from C# (a registry reference).</summary>
    public partial class LuaTable
    {
        internal readonly int Ref;
        internal LuaTable(int reference) { Ref = reference; }
    }

    public partial class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public partial class ObjectTranslator
    {
        const int Reg = (int)LuaRegistry.Index;
        const BindingFlags Inst = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags Stat = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        internal readonly KeraLua.Lua lua;
        readonly Dictionary<Type, Action<IntPtr>> wraps = new Dictionary<Type, Action<IntPtr>>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly List<LuaDLL.lua_CSFunction> funcs = new List<LuaDLL.lua_CSFunction>();
        readonly Dictionary<Delegate, int> funcIds = new Dictionary<Delegate, int>();
        readonly List<Type> types = new List<Type>();
        readonly Dictionary<Type, int> typeIds = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<(Type, string, bool), int> methodRefs = new Dictionary<(Type, string, bool), int>();
        readonly HashSet<Type> loaded = new HashSet<Type>();
        int bootRef, errRef;

        static readonly LuaFunction dispatch = Dispatch, gc = Gc;

        internal ObjectTranslator(KeraLua.Lua lua)
        {
            this.lua = lua;
            ObjectTranslatorPool.Instance.Add(lua.Handle, this);
        }

        /// <summary>Runs the Lua side of the bridge (metatable builders, CS, the searcher) with the C# entries.</summary>
        internal void Boot(string code, LuaDLL.lua_CSFunction loader)
        {
            IntPtr L = lua.Handle;
            lua.NewTable();
            errRef = lua.Ref(LuaRegistry.Index);
            if (lua.LoadString(code, "xlua_boot") != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            lua.RawGetInteger(Reg, errRef);
            foreach (var f in new LuaDLL.lua_CSFunction[] { RIndex, RNewIndex, RSIndex, RSNewIndex, FindType, Eq, ToStr, loader })
                PushRaw(L, f);
            lua.PushCFunction(gc);
            if (lua.PCall(10, 1, 0) != LuaStatus.OK) throw new LuaException(lua.ToString(-1, false));
            bootRef = lua.Ref(LuaRegistry.Index);
        }

        internal void Close() => ObjectTranslatorPool.Instance.Remove(lua.Handle);

        static KeraLua.Lua S(IntPtr L) => KeraLua.Lua.FromIntPtr(L);

        // ---- C# functions called from Lua -------------------------------------------------------

        static int Dispatch(IntPtr L)
        {
            var lua = S(L);
            var t = ObjectTranslatorPool.Instance.Find(L);
            if (t == null) return 0; // the state is closing
            int n;
            try { n = t.funcs[(int)lua.ToInteger(KeraLua.Lua.UpValueIndex(1))](L); }
            catch (Exception e) { lua.PushString((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString()); n = LuaDLL.ErrorReturn; }
            if (n >= 0) return n;
            // error: hand (ERR, message) back to the Lua wrapper, which raises it
            lua.RawGetInteger(Reg, t.errRef);
            lua.Insert(-2);
            return 2;
        }

        static int Gc(IntPtr L)
        {
            try
            {
                var t = ObjectTranslatorPool.Instance.Find(L);
                var p = S(L).ToUserData(1);
                if (t != null && p != IntPtr.Zero)
                {
                    int i = Marshal.ReadInt32(p);
                    t.objects[i] = null;
                    t.freeSlots.Push(i);
                }
            }
            catch (Exception) { }
            return 0;
        }

        void PushRaw(IntPtr L, LuaDLL.lua_CSFunction f)
        {
            if (!funcIds.TryGetValue(f, out int id))
            {
                id = funcs.Count;
                funcs.Add(f);
                funcIds[f] = id;
            }
            var s = S(L);
            s.PushInteger(id);
            s.PushCClosure(dispatch, 1);
        }

        /// <summary>Pushes f as a Lua function; a luaL_error return from f raises a Lua error.</summary>
        internal void PushCSFunction(IntPtr L, LuaDLL.lua_CSFunction f)
        {
            PushRaw(L, f);
            CallBoot(L, "wrap", 1);
        }

        internal void CallBoot(IntPtr L, string name, int nargs)
        {
            var s = S(L);
            s.RawGetInteger(Reg, bootRef);
            s.PushString(name);
            s.RawGet(-2);
            s.Remove(-2);
            s.Insert(-nargs - 1);
            if (s.PCall(nargs, 1, 0) != LuaStatus.OK) throw new LuaException(s.ToString(-1, false));
        }

        internal void PushBootField(string name)
        {
            lua.RawGetInteger(Reg, bootRef);
            lua.PushString(name);
            lua.RawGet(-2);
            lua.Remove(-2);
        }

        internal void PushTypeId(IntPtr L, Type type)
        {
            if (!typeIds.TryGetValue(type, out int id))
            {
                id = types.Count;
                types.Add(type);
                typeIds[type] = id;
            }
            S(L).PushInteger(id);
        }

        internal void SetTypeMeta(IntPtr L, Type type) => metaRefs[type] = S(L).Ref(LuaRegistry.Index);

        internal void SetClassTable(IntPtr L, Type type) => classRefs[type] = S(L).Ref(LuaRegistry.Index);

        /// <summary>Called by the registration list: the type's members reach Lua through loader, the first time a script
        /// reaches the type.</summary>
        public void DelayWrapLoader(Type type, Action<IntPtr> loader) => wraps[type] = loader;

        void LoadWrap(IntPtr L, Type type)
        {
            if (loaded.Add(type) && wraps.TryGetValue(type, out var register)) register(L);
        }

        void PushTypeMeta(IntPtr L, Type type)
        {
            var s = S(L);
            if (!metaRefs.ContainsKey(type)) LoadWrap(L, type);
            if (!metaRefs.ContainsKey(type))
            {
                for (int i = 0; i < 4; i++) s.NewTable();
                CallBoot(L, "obj_meta", 4);
                SetTypeMeta(L, type);
            }
            s.RawGetInteger(Reg, metaRefs[type]);
        }

        /// <summary>Pushes the class table of type: the wrap's, or one served by reflection.</summary>
        internal void PushClassTable(IntPtr L, Type type)
        {
            var s = S(L);
            if (!classRefs.ContainsKey(type)) LoadWrap(L, type);
            if (!classRefs.ContainsKey(type))
            {
                s.NewTable();
                s.NewTable();
                s.PushString("__call");
                // a struct has no parameterless constructor to reflect on: T() gives default(T)
                PushCSFunction(L, l => type.IsValueType && S(l).GetTop() == 1
                    ? PushValue(l, Activator.CreateInstance(type))
                    : CallMethods(l, type.GetConstructors(), null, 2, type.FullName + " constructor"));
                s.RawSet(-3);
                s.NewTable();
                s.NewTable();
                PushTypeId(L, type);
                CallBoot(L, "cls_table", 5);
                SetClassTable(L, type);
            }
            s.RawGetInteger(Reg, classRefs[type]);
        }

        int FindType(IntPtr L)
        {
            string name = S(L).ToString(1, false);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = a.GetType(name, false);
                if (type != null && type.IsPublic)
                {
                    PushClassTable(L, type);
                    return 1;
                }
            }
            return 0;
        }

        int Eq(IntPtr L)
        {
            var s = S(L);
            s.PushBoolean(Equals(ToCSObj(s, 1), ToCSObj(s, 2)));
            return 1;
        }

        int ToStr(IntPtr L)
        {
            var s = S(L);
            s.PushString(ToCSObj(s, 1)?.ToString() ?? "null");
            return 1;
        }

        // Members a wrap does not register are reached by reflection, as in XLua.
        int RIndex(IntPtr L)
        {
            var s = S(L);
            object obj = ToCSObj(s, 1);
            if (obj == null) return LuaDLL.luaL_error(L, "attempt to index a released or foreign object");
            if (s.Type(2) == LuaType.Number)
            {
                int i = (int)s.ToInteger(2);
                if (obj is IList list) { Push(L, list[i]); return 1; }
            }
            if (s.Type(2) != LuaType.String) return 0;
            string name = s.ToString(2, false);
            var type = obj.GetType();
            var f = type.GetField(name, Inst);
            if (f != null) { Push(L, f.GetValue(obj)); return 1; }
            var p = type.GetProperties(Inst).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
            if (p != null) { Push(L, p.GetValue(obj)); return 1; }
            return PushMethods(L, type, name, false) ? 1 : 0;
        }

        int RNewIndex(IntPtr L)
        {
            var s = S(L);
            object obj = ToCSObj(s, 1);
            if (obj == null) return LuaDLL.luaL_error(L, "attempt to index a released or foreign object");
            var type = obj.GetType();
            if (s.Type(2) == LuaType.Number && obj is IList list)
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments().FirstOrDefault() ?? typeof(object);
                list[(int)s.ToInteger(2)] = GetAs(L, 3, elem);
                return 0;
            }
            string name = s.ToString(2, false);
            var f = type.GetField(name, Inst);
            if (f != null) { f.SetValue(obj, GetAs(L, 3, f.FieldType)); return 0; }
            var p = type.GetProperties(Inst).FirstOrDefault(x => x.Name == name && x.CanWrite && x.GetIndexParameters().Length == 0);
            if (p != null) { p.SetValue(obj, GetAs(L, 3, p.PropertyType)); return 0; }
            return LuaDLL.luaL_error(L, "no writable member " + name + " in " + type.FullName);
        }

        int RSIndex(IntPtr L)
        {
            var s = S(L);
            var type = types[(int)s.ToInteger(1)];
            if (s.Type(2) != LuaType.String) return 0;
            string name = s.ToString(2, false);
            var f = type.GetField(name, Stat);
            if (f != null) { Push(L, f.GetValue(null)); return 1; }
            var p = type.GetProperty(name, Stat);
            if (p != null) { Push(L, p.GetValue(null)); return 1; }
            if (PushMethods(L, type, name, true)) { s.PushBoolean(true); return 2; }
            var nested = type.GetNestedType(name);
            if (nested == null) return 0;
            PushClassTable(L, nested);
            s.PushBoolean(true);
            return 2;
        }

        int RSNewIndex(IntPtr L)
        {
            var s = S(L);
            var type = types[(int)s.ToInteger(1)];
            string name = s.ToString(2, false);
            var f = type.GetField(name, Stat);
            if (f != null && !f.IsLiteral && !f.IsInitOnly) { f.SetValue(null, GetAs(L, 3, f.FieldType)); return 0; }
            var p = type.GetProperty(name, Stat);
            if (p != null && p.CanWrite) { p.SetValue(null, GetAs(L, 3, p.PropertyType)); return 0; }
            return LuaDLL.luaL_error(L, "no writable static member " + name + " in " + type.FullName);
        }

        bool PushMethods(IntPtr L, Type type, string name, bool isStatic)
        {
            var key = (type, name, isStatic);
            if (!methodRefs.TryGetValue(key, out int r))
            {
                var ms = (isStatic ? type.GetMethods(Stat) : type.GetMethods(Inst))
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray<MethodBase>();
                if (ms.Length == 0) return false;
                string what = type.FullName + "." + name;
                PushCSFunction(L, isStatic
                    ? l => CallMethods(l, ms, null, 1, what)
                    : l => CallMethods(l, ms, ToCSObj(S(l), 1) ?? throw new ArgumentException("call " + what + " with ':'"), 2, what));
                r = S(L).Ref(LuaRegistry.Index);
                methodRefs[key] = r;
            }
            S(L).RawGetInteger(Reg, r);
            return true;
        }

        /// <summary>Calls the first overload whose parameters the Lua arguments from `first` on fit;
        /// pushes the result, then the ref/out parameters.</summary>
        int CallMethods(IntPtr L, MethodBase[] candidates, object target, int first, string what)
        {
            var s = S(L);
            int n = s.GetTop() - first + 1;
            foreach (var m in candidates)
            {
                var ps = m.GetParameters();
                var ins = ps.Where(p => !p.IsOut).ToArray();
                if (n > ins.Length || n < ins.Count(p => !p.IsOptional)) continue;
                bool fits = true;
                for (int i = 0; i < n && fits; i++)
                    fits = Assignable(L, first + i, Bare(ins[i].ParameterType));
                if (!fits) continue;
                var args = new object[ps.Length];
                for (int i = 0, li = first; i < ps.Length; i++)
                {
                    var p = ps[i];
                    if (p.IsOut) args[i] = null;
                    else if (li < first + n) args[i] = GetAs(L, li++, Bare(p.ParameterType));
                    else args[i] = p.DefaultValue;
                }
                object ret = m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(target, args);
                int count = 0;
                if (!(m is MethodInfo mi) || mi.ReturnType != typeof(void)) { Push(L, ret); count++; }
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].ParameterType.IsByRef) { Push(L, args[i]); count++; }
                return count;
            }
            return LuaDLL.luaL_error(L, "invalid arguments to " + what + "!");
        }

        static Type Bare(Type t) => t.IsByRef ? t.GetElementType() : t;
    }
}
