// Stands in for XLua's ObjectTranslator (conversions): C# values pushed to Lua and Lua values read as C# types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        /// <summary>Strings, booleans, numbers and byte[] become Lua values; anything else (enums and
        /// structs boxed) a userdata with its type's metatable.</summary>
        public void Push(IntPtr L, object o)
        {
            var s = S(L);
            switch (o)
            {
                case null: s.PushNil(); break;
                case string str: s.PushString(str); break;
                case bool b: s.PushBoolean(b); break;
                case byte[] bytes: s.PushBuffer(bytes); break;
                case LuaTable t: s.RawGetInteger(Reg, t.Ref); break;
                case Enum _: PushObject(L, o); break;
                // A decimal becomes a plain Lua number here, so precision beyond a double is lost;
                // XLua pushes decimal as a userdata value instead.
                case float _: case double _: case decimal _: s.PushNumber(Convert.ToDouble(o)); break;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _: case char _:
                    s.PushInteger(Convert.ToInt64(o)); break;
                case ulong u: s.PushInteger((long)u); break;
                default: PushObject(L, o); break;
            }
        }

        public void PushAny(IntPtr L, object o) => Push(L, o);

        int PushValue(IntPtr L, object o)
        {
            Push(L, o);
            return 1;
        }

        /// <summary>
        /// Every call takes a new or freed slot and makes a new userdata, so pushing the same
        /// reference object twice gives two distinct userdata in this stub, whereas XLua finds an
        /// object it already pushed and reuses its userdata.
        /// </summary>
        void PushObject(IntPtr L, object o)
        {
            int i;
            if (freeSlots.Count > 0) objects[i = freeSlots.Pop()] = o;
            else { i = objects.Count; objects.Add(o); }
            Marshal.WriteInt32(S(L).NewUserData(sizeof(int)), i);
            PushTypeMeta(L, o.GetType());
            S(L).SetMetaTable(-2);
        }

        /// <summary>The C# object of a userdata this translator made, else null.</summary>
        object ToCSObj(KeraLua.Lua s, int idx)
        {
            if (s.Type(idx) != LuaType.UserData || !s.GetMetaTable(idx)) return null;
            s.PushString("__xlua");
            s.RawGet(-2);
            bool ours = s.ToBoolean(-1);
            s.Pop(2);
            return ours ? objects[Marshal.ReadInt32(s.ToUserData(idx))] : null;
        }

        public object FastGetCSObj(IntPtr L, int index) => ToCSObj(S(L), index);

        /// <summary>The Lua value at index as a C# value for type (null for nil).</summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            var s = S(L);
            var under = Nullable.GetUnderlyingType(type) ?? type;
            switch (s.Type(index))
            {
                case LuaType.Boolean: return s.ToBoolean(index);
                case LuaType.Number:
                    if (under.IsEnum) return Enum.ToObject(under, s.ToInteger(index));
                    object num = s.IsInteger(index) ? s.ToInteger(index) : (object)s.ToNumber(index);
                    if (under == typeof(object)) return num;
                    if (under == typeof(string)) return s.ToString(index, false);
                    return Convert.ChangeType(num, under);
                case LuaType.String:
                    if (under == typeof(byte[])) return s.ToBuffer(index, false);
                    if (under.IsEnum) return Enum.Parse(under, s.ToString(index, false));
                    return s.ToString(index, false);
                case LuaType.UserData: return ToCSObj(s, index);
                case LuaType.Table: return TableTo(L, s.AbsIndex(index), type);
                case LuaType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type))
                    {
                        s.PushCopy(index);
                        return LuaDelegate.Create(this, type, s.Ref(LuaRegistry.Index));
                    }
                    return null;
                default: return null;
            }
        }

        object GetAs(IntPtr L, int index, Type type)
        {
            object o = GetObject(L, index, type);
            return o == null && type.IsValueType ? Activator.CreateInstance(type) : o;
        }

        public void Get<T>(IntPtr L, int index, out T v) => v = (T)GetAs(L, index, typeof(T));

        public T GetDelegate<T>(IntPtr L, int index) where T : class => (T)GetObject(L, index, typeof(T));

        public bool Assignable<T>(IntPtr L, int index) => Assignable(L, index, typeof(T));

        bool Assignable(IntPtr L, int index, Type type)
        {
            var s = S(L);
            var under = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(object)) return true;
            switch (s.Type(index))
            {
                case LuaType.None:
                case LuaType.Nil: return !type.IsValueType || under != type;
                case LuaType.Boolean: return under == typeof(bool);
                case LuaType.Number:
                    return under.IsEnum || under == typeof(decimal) || under.IsPrimitive && under != typeof(bool) && under != typeof(IntPtr);
                case LuaType.String: return type == typeof(string) || type == typeof(byte[]);
                case LuaType.UserData: return type.IsInstanceOfType(ToCSObj(s, index));
                case LuaType.Table:
                    return type == typeof(LuaTable) || type.IsArray || IsList(type)
                        || under.IsValueType && !under.IsPrimitive && !under.IsEnum
                        || type.IsClass && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null;
                case LuaType.Function: return typeof(Delegate).IsAssignableFrom(type);
                default: return false;
            }
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>A Lua table as an array, a List, a struct or class filled by field name, or a LuaTable.</summary>
        object TableTo(IntPtr L, int index, Type type)
        {
            var s = S(L);
            if (type == typeof(object) || type == typeof(LuaTable))
            {
                s.PushCopy(index);
                return new LuaTable(s.Ref(LuaRegistry.Index));
            }
            if (type.IsArray || IsList(type))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                int n = (int)s.RawLen(index);
                IList list = type.IsArray ? Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(type);
                for (int i = 1; i <= n; i++)
                {
                    s.RawGetInteger(index, i);
                    var v = GetAs(L, -1, elem);
                    s.Pop(1);
                    if (type.IsArray) list[i - 1] = v; else list.Add(v);
                }
                return list;
            }
            var type0 = Nullable.GetUnderlyingType(type) ?? type;
            object o = Activator.CreateInstance(type0);
            foreach (var m in type0.GetMembers(Inst))
            {
                if (!(m is FieldInfo f) && !(m is PropertyInfo p && p.CanWrite && p.GetIndexParameters().Length == 0)) continue;
                s.PushString(m.Name);
                s.RawGet(index);
                if (!s.IsNil(-1))
                {
                    if (m is FieldInfo fi) fi.SetValue(o, GetAs(L, -1, fi.FieldType));
                    else ((PropertyInfo)m).SetValue(o, GetAs(L, -1, ((PropertyInfo)m).PropertyType));
                }
                s.Pop(1);
            }
            return o;
        }

        /// <summary>Calls a Lua function (registry reference) from C#; a Lua error becomes a LuaException.</summary>
        internal object CallFunction(int reference, object[] args, Type ret)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(Reg, reference);
            foreach (var a in args) Push(lua.Handle, a);
            if (lua.PCall(args.Length, 1, 0) != LuaStatus.OK)
            {
                string msg = lua.ToString(-1, false);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            object r = ret == typeof(void) ? null : GetAs(lua.Handle, -1, ret);
            lua.SetTop(top);
            return r;
        }
    }

    /// <summary>Builds a delegate of a given type that calls a Lua function.</summary>
    static class LuaDelegate
    {
        static readonly MethodInfo call = typeof(ObjectTranslator).GetMethod("CallFunction", BindingFlags.NonPublic | BindingFlags.Instance);

        internal static Delegate Create(ObjectTranslator translator, Type type, int reference)
        {
            var invoke = type.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression body = Expression.Call(Expression.Constant(translator), call, Expression.Constant(reference),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void)) body = Expression.Convert(body, invoke.ReturnType);
            return Expression.Lambda(type, body, ps).Compile();
        }
    }
}
