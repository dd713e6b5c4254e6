// Stands in for XLua's Utils: the calls generated wrappers use to fill a type's metatable and class table.
using System;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;
        public const int CLS_IDX = -4;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        // Pushes the type's metatable and its method, getter and setter tables.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            var s = LuaDLL.Lua.State(L);
            translator.NewTypeMetatable(s, type);
            s.CreateTable(0, method_count);
            s.CreateTable(0, getter_count);
            s.CreateTable(0, setter_count);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaCSFunction csIndexer, LuaCSFunction csNewIndexer, Type base_type, LuaCSFunction arrayIndexer, LuaCSFunction arrayNewIndexer)
        {
            // The two indexers, base_type and the two array indexers are ignored here, and the
            // indexers come from SetObjectIndexers alone, whereas XLua's EndObjectRegister builds
            // __index and __newindex from these arguments, falling back to the base type.
            translator.SetObjectIndexers(L, type);
        }

        // Pushes the class table (at CS.<full name>), its metatable calling creator, and its static getter and setter tables.
        public static void BeginClassRegister(Type type, IntPtr L, LuaCSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            var s = LuaDLL.Lua.State(L);
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            translator.NewClassTable(L, type);
            s.NewTable();
            if (creator != null)
            {
                translator.PushCSFunction(L, creator);
                s.SetField(-2, "__call");
            }
            s.CreateTable(0, static_getter_count);
            s.CreateTable(0, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.SetClassIndexers(L);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaCSFunction func)
        {
            var s = LuaDLL.Lua.State(L);
            idx = s.AbsIndex(idx);
            LuaDLL.Lua.lua_pushstring(L, name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            s.RawSet(idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            var s = LuaDLL.Lua.State(L);
            idx = s.AbsIndex(idx);
            LuaDLL.Lua.lua_pushstring(L, name);
            translator.PushAny(L, obj);
            s.RawSet(idx);
        }
    }
}
