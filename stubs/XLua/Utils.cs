// Stands in for XLua's Utils: how a generated wrap registers a type's members into Lua metatables and class tables.
using System;

namespace XLua
{
    public static partial class Utils
    {
        // BeginObjectRegister leaves meta, methods, getters, setters on the stack (-4..-1);
        // BeginClassRegister leaves class table, class meta, static getters, static setters.
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count,
            int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            lua.CreateTable(0, meta_count + 6);
            lua.CreateTable(0, method_count);
            lua.CreateTable(0, getter_count);
            lua.CreateTable(0, setter_count);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator,
            LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type,
            LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            // csIndexer, csNewIndexer, base_type and the array indexers are ignored here, so no
            // base-type lookup or indexer fallback is installed, whereas XLua's EndObjectRegister
            // wires them into the type's __index and __newindex.
            translator.CallBoot(L, "obj_meta", 4);
            translator.SetTypeMeta(L, type);
        }

        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            lua.CreateTable(0, class_field_count);
            lua.CreateTable(0, 4);
            lua.CreateTable(0, static_getter_count);
            lua.CreateTable(0, static_setter_count);
            if (creator != null) RegisterFunc(L, -3, "__call", creator);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.PushTypeId(L, type);
            translator.CallBoot(L, "cls_table", 5);
            translator.SetClassTable(L, type);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            idx = lua.AbsIndex(idx);
            lua.PushString(name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            lua.RawSet(idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            idx = lua.AbsIndex(idx);
            lua.PushString(name);
            translator.PushAny(L, obj);
            lua.RawSet(idx);
        }
    }
}
