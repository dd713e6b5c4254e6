// Stands in for XLua's ObjectTranslator: C# objects as Lua userdata, type metatables, wrapper loading and value conversion.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (translators)
                translators[L] = translator;
        }

        internal void Remove(IntPtr L)
        {
            lock (translators)
                translators.Remove(L);
        }

        public ObjectTranslator Find(IntPtr L)
        {
            lock (translators)
            {
                if (translators.TryGetValue(L, out var translator))
                    return translator;
                translators.TryGetValue(LuaDLL.Lua.State(L).MainThread.Handle, out translator);
                return translator;
            }
        }
    }

    public partial class ObjectTranslator
    {
        readonly LuaEnv luaEnv;
        readonly KeraLua.Lua lua;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, Action<IntPtr>> delayWrap = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<Type, Func<int, LuaEnv, LuaBase>> bridgeCreators = new Dictionary<Type, Func<int, LuaEnv, LuaBase>>();
        readonly List<Type> types = new List<Type>();
        readonly Dictionary<Type, int> typeIds = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        readonly HashSet<Type> privateAccessible = new HashSet<Type>();
        readonly Dictionary<(IntPtr, Type), Delegate> delegates = new Dictionary<(IntPtr, Type), Delegate>();
        readonly List<LuaFunction> keepAlive = new List<LuaFunction>();
        int helpersRef;
        int cacheRef;

        internal ObjectTranslator(LuaEnv luaEnv, KeraLua.Lua lua)
        {
            this.luaEnv = luaEnv;
            this.lua = lua;
        }

        internal void Init()
        {
            if (lua.LoadString(LuaEnv.InitChunk, "=xlua") != LuaStatus.OK)
                throw new LuaException(LuaDLL.Lua.lua_tostring(lua.Handle, -1));
            lua.PushLightUserData(LuaDLL.Lua.ErrorMark);
            LuaDLL.lua_CSFunction[] functions = { ImportType, BaseMeta, ReflectGet, ReflectSet, SetHotfix, PrivateAccessible, luaEnv.Search, Collect, ObjectToString, EqualObjects };
            foreach (var f in functions)
                lua.PushCFunction(Guarded(f));
            Call(lua, functions.Length + 1, 1);
            helpersRef = lua.Ref(LuaRegistry.Index);

            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            cacheRef = lua.Ref(LuaRegistry.Index);
        }

        LuaFunction Guarded(LuaDLL.lua_CSFunction f)
        {
            LuaFunction fn = L =>
            {
                try
                {
                    return f(L);
                }
                catch (Exception e)
                {
                    return LuaDLL.Lua.luaL_error(L, e is LuaException ? e.Message : "c# exception:" + e);
                }
            };
            keepAlive.Add(fn);
            return fn;
        }

        internal void PushHelper(KeraLua.Lua s, string name)
        {
            s.RawGetInteger(LuaRegistry.Index, helpersRef);
            s.GetField(-1, name);
            s.Remove(-2);
        }

        internal static void Call(KeraLua.Lua s, int nargs, int nresults)
        {
            if (s.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string err = LuaDLL.Lua.lua_tostring(s.Handle, -1);
                s.Pop(1);
                throw new LuaException(err);
            }
        }

        // Pushes f wrapped so that an error it returns through luaL_error is raised on the Lua side.
        internal void PushCSFunction(IntPtr L, LuaDLL.lua_CSFunction f)
        {
            var s = LuaDLL.Lua.State(L);
            PushHelper(s, "wrap");
            s.PushCFunction(Guarded(f));
            Call(s, 1, 1);
        }

        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWrap[type] = loader;
        }

        public void AddInterfaceBridgeCreator(Type type, Func<int, LuaEnv, LuaBase> creator)
        {
            bridgeCreators[type] = creator;
        }

        int TypeId(Type type)
        {
            if (!typeIds.TryGetValue(type, out int id))
            {
                id = types.Count;
                types.Add(type);
                typeIds[type] = id;
            }
            return id;
        }

        // Pushes a new metatable for objects of the type and keeps it as the type's metatable.
        internal void NewTypeMetatable(KeraLua.Lua s, Type type)
        {
            PushHelper(s, "new_meta");
            s.PushInteger(TypeId(type));
            Call(s, 1, 1);
            s.PushCopy(-1);
            metaRefs[type] = s.Ref(LuaRegistry.Index);
        }

        // Stack: meta, methods, getters, setters; sets the indexers and pops all four.
        internal void SetObjectIndexers(IntPtr L, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            int setters = s.GetTop(), getters = setters - 1, methods = setters - 2, meta = setters - 3;
            PushHelper(s, "obj_index");
            s.PushCopy(methods);
            s.PushCopy(getters);
            s.PushInteger(TypeId(type));
            Call(s, 3, 1);
            s.SetField(meta, "__index");
            PushHelper(s, "obj_newindex");
            s.PushCopy(setters);
            s.PushInteger(TypeId(type));
            Call(s, 2, 1);
            s.SetField(meta, "__newindex");
            s.Pop(4);
        }

        // Pushes a new class table for the type and puts it at CS.<full name>.
        internal void NewClassTable(IntPtr L, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            s.NewTable();
            PushAny(L, type);
            s.SetField(-2, "UnderlyingSystemType");
            s.PushCopy(-1);
            classRefs[type] = s.Ref(LuaRegistry.Index);
            if (type.IsGenericType || type.FullName == null)
                return;
            PushHelper(s, "set_cs");
            s.PushString(type.FullName.Replace('+', '.'));
            s.PushCopy(-3);
            Call(s, 2, 0);
        }

        // Stack: cls, meta, getters, setters; sets the class indexers and pops all four.
        internal void SetClassIndexers(IntPtr L)
        {
            var s = LuaDLL.Lua.State(L);
            int setters = s.GetTop(), getters = setters - 1, meta = setters - 2, cls = setters - 3;
            PushHelper(s, "cls_index");
            s.PushCopy(getters);
            Call(s, 1, 1);
            s.SetField(meta, "__index");
            PushHelper(s, "cls_newindex");
            s.PushCopy(setters);
            Call(s, 1, 1);
            s.SetField(meta, "__newindex");
            s.PushCopy(meta);
            s.SetMetaTable(cls);
            s.Pop(4);
        }

        // Builds the type's metatable and class table: from its generated wrapper if one was registered, else by reflection.
        void LoadType(IntPtr L, Type type)
        {
            if (metaRefs.ContainsKey(type))
                return;
            if (delayWrap.Remove(type, out var loader))
                loader(L);
            if (!metaRefs.ContainsKey(type))
                ReflectionWrap(L, type);
        }

        void PushTypeMetatable(IntPtr L, Type type)
        {
            LoadType(L, type);
            LuaDLL.Lua.State(L).RawGetInteger(LuaRegistry.Index, metaRefs[type]);
        }

        public void Push(IntPtr L, object o)
        {
            PushAny(L, o);
        }

        public void PushAny(IntPtr L, object o)
        {
            var s = LuaDLL.Lua.State(L);
            switch (o)
            {
                case null:
                    s.PushNil();
                    break;
                case bool b:
                    s.PushBoolean(b);
                    break;
                case string str:
                    LuaDLL.Lua.lua_pushstring(L, str);
                    break;
                case byte[] bytes:
                    s.PushBuffer(bytes);
                    break;
                case LuaBase luaBase:
                    s.RawGetInteger(LuaRegistry.Index, luaBase.luaReference);
                    break;
                case sbyte or byte or short or ushort or int or uint or long or char:
                    s.PushInteger(Convert.ToInt64(o));
                    break;
                case ulong u:
                    s.PushInteger(unchecked((long)u));
                    break;
                // XLua pushes a decimal as a packed struct so that it round-trips exactly. This
                // stub converts it to a double, so digits beyond double precision are lost and Lua
                // sees a plain number.
                case float or double or decimal:
                    s.PushNumber(Convert.ToDouble(o));
                    break;
                default:
                    PushObject(L, o);
                    break;
            }
        }

        void PushObject(IntPtr L, object o)
        {
            var s = LuaDLL.Lua.State(L);
            Type type = o.GetType();
            // XLua also caches enum values by value, so each enum value maps to one userdata. Here
            // an enum counts as a value type, so every push makes a new userdata, and none enters
            // reverseMap or the weak cache.
            bool byReference = !type.IsValueType;
            if (byReference && reverseMap.TryGetValue(o, out int cached))
            {
                s.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (s.RawGetInteger(-1, cached) == LuaType.UserData)
                {
                    s.Remove(-2);
                    return;
                }
                s.Pop(2);
            }
            int id = freeIds.Count > 0 ? freeIds.Pop() : objects.Count;
            if (id == objects.Count)
                objects.Add(o);
            else
                objects[id] = o;
            if (byReference)
                reverseMap[o] = id;
            Marshal.WriteInt32(s.NewUserData(4), id);
            PushTypeMetatable(L, type);
            s.SetMetaTable(-2);
            if (byReference)
            {
                s.RawGetInteger(LuaRegistry.Index, cacheRef);
                s.PushCopy(-2);
                s.RawSetInteger(-2, id);
                s.Pop(1);
            }
        }

        int ObjectId(KeraLua.Lua s, int index)
        {
            if (s.Type(index) != LuaType.UserData || !s.GetMetaTable(index))
                return -1;
            bool ours = s.GetField(-1, "__tid") == LuaType.Number;
            s.Pop(2);
            return ours ? Marshal.ReadInt32(s.ToUserData(index)) : -1;
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            int id = ObjectId(LuaDLL.Lua.State(L), index);
            return id < 0 ? null : objects[id];
        }

        int Collect(IntPtr L)
        {
            int id = Marshal.ReadInt32(LuaDLL.Lua.State(L).ToUserData(1));
            object o = objects[id];
            objects[id] = null;
            freeIds.Push(id);
            if (o != null && reverseMap.TryGetValue(o, out int mapped) && mapped == id)
                reverseMap.Remove(o);
            return 0;
        }

        int ObjectToString(IntPtr L)
        {
            LuaDLL.Lua.lua_pushstring(L, FastGetCSObj(L, 1)?.ToString());
            return 1;
        }

        int EqualObjects(IntPtr L)
        {
            LuaDLL.Lua.lua_pushboolean(L, Equals(FastGetCSObj(L, 1), FastGetCSObj(L, 2)));
            return 1;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            return Assignable(L, index, typeof(T));
        }

        internal bool Assignable(IntPtr L, int index, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            if (type == typeof(object))
                return true;
            Type underlying = Nullable.GetUnderlyingType(type);
            switch (s.Type(index))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !type.IsValueType || underlying != null;
                case LuaType.Number:
                    type = underlying ?? type;
                    return (type.IsPrimitive && type != typeof(bool) && type != typeof(IntPtr)) || type.IsEnum || type == typeof(decimal);
                case LuaType.Boolean:
                    return (underlying ?? type) == typeof(bool);
                case LuaType.String:
                    return type == typeof(string) || type == typeof(byte[]);
                case LuaType.UserData:
                    object o = FastGetCSObj(L, index);
                    return o != null && type.IsInstanceOfType(o);
                case LuaType.Function:
                    return typeof(Delegate).IsAssignableFrom(type) || type == typeof(DelegateBridge);
                case LuaType.Table:
                    return bridgeCreators.ContainsKey(type) || (type.IsValueType && !type.IsPrimitive && !type.IsEnum);
                default:
                    return false;
            }
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            object o = GetObject(L, index, typeof(T));
            v = o == null ? default : (T)o;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)(object)GetDelegate(L, index, typeof(T));
        }

        Delegate GetDelegate(IntPtr L, int index, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            switch (s.Type(index))
            {
                case LuaType.Function:
                    var key = (s.ToPointer(index), type);
                    if (!delegates.TryGetValue(key, out var d))
                    {
                        d = NewBridge(s, index).CreateDelegate(type);
                        delegates[key] = d;
                    }
                    return d;
                case LuaType.UserData:
                    return FastGetCSObj(L, index) as Delegate;
                default:
                    return null;
            }
        }

        DelegateBridge NewBridge(KeraLua.Lua s, int index)
        {
            s.PushCopy(index);
            return new DelegateBridge(s.Ref(LuaRegistry.Index), luaEnv);
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            switch (s.Type(index))
            {
                case LuaType.Number:
                    if (target.IsEnum)
                        return Enum.ToObject(target, s.ToInteger(index));
                    if (target == typeof(object))
                        return s.IsInteger(index) ? s.ToInteger(index) : (object)s.ToNumber(index);
                    double n = s.ToNumber(index);
                    return target == typeof(float) || target == typeof(double) || target == typeof(decimal)
                        ? Convert.ChangeType(n, target) : Convert.ChangeType((long)n, target);
                case LuaType.Boolean:
                    return s.ToBoolean(index);
                case LuaType.String:
                    return target == typeof(byte[]) ? s.ToBuffer(index, false) : LuaDLL.Lua.lua_tostring(L, index);
                case LuaType.UserData:
                    object o = FastGetCSObj(L, index);
                    return o != null && target.IsInstanceOfType(o) ? o : null;
                case LuaType.Function:
                    if (target == typeof(DelegateBridge))
                        return NewBridge(s, index);
                    return typeof(Delegate).IsAssignableFrom(target) ? GetDelegate(L, index, target) : null;
                // For a target of object, XLua returns a LuaTable for a table and a LuaFunction
                // for a function. This stub returns null for both, so DoString and Get<object>
                // give null for such values.
                case LuaType.Table:
                    if (bridgeCreators.TryGetValue(target, out var creator))
                    {
                        s.PushCopy(index);
                        return creator(s.Ref(LuaRegistry.Index), luaEnv);
                    }
                    return target.IsValueType && !target.IsPrimitive && !target.IsEnum ? FromTable(L, index, target) : null;
                default:
                    return null;
            }
        }

        // A struct filled from the table's fields of the same names.
        object FromTable(IntPtr L, int index, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            index = s.AbsIndex(index);
            object value = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                s.PushString(field.Name);
                if (s.RawGet(index) != LuaType.Nil)
                    field.SetValue(value, GetObject(L, -1, field.FieldType));
                s.Pop(1);
            }
            return value;
        }

        // Writes a changed struct back into the Lua value it came from.
        void UpdateValue(IntPtr L, int index, object value)
        {
            var s = LuaDLL.Lua.State(L);
            int id = ObjectId(s, index);
            if (id >= 0)
            {
                objects[id] = value;
                return;
            }
            if (s.Type(index) != LuaType.Table)
                return;
            index = s.AbsIndex(index);
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                s.PushString(field.Name);
                PushAny(L, field.GetValue(value));
                s.RawSet(index);
            }
        }

        Type FindType(string name)
        {
            if (typesByName.TryGetValue(name, out Type type))
                return type;
            for (string candidate = name; type == null;)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(candidate);
                    if (type != null)
                        break;
                }
                int dot = candidate.LastIndexOf('.');
                if (dot < 0)
                    break;
                candidate = candidate.Substring(0, dot) + "+" + candidate.Substring(dot + 1);
            }
            typesByName[name] = type;
            return type;
        }

        // xlua.import_type(name): the class table of the named type, or nil.
        int ImportType(IntPtr L)
        {
            Type type = FindType(LuaDLL.Lua.lua_tostring(L, 1));
            if (type == null)
                return 0;
            // XLua's import_type returns true after loading the type and leaves the class table to
            // be read from CS. Here the class table itself is returned, so Lua code calling
            // xlua.import_type gets a table rather than a boolean.
            PushClassTable(L, type);
            return 1;
        }

        void PushClassTable(IntPtr L, Type type)
        {
            LoadType(L, type);
            if (classRefs.TryGetValue(type, out int reference))
                LuaDLL.Lua.State(L).RawGetInteger(LuaRegistry.Index, reference);
            else
                LuaDLL.Lua.State(L).PushNil();
        }

        // base_meta(tid, field): that field of the base type's metatable.
        int BaseMeta(IntPtr L)
        {
            var s = LuaDLL.Lua.State(L);
            Type baseType = types[(int)s.ToInteger(1)].BaseType;
            if (baseType == null)
                return 0;
            PushTypeMetatable(L, baseType);
            s.PushCopy(2);
            s.RawGet(-2);
            return 1;
        }

        // set_hotfix(cls, field, fn): sets the static DelegateBridge field if the class has it.
        int SetHotfix(IntPtr L)
        {
            Type type = ClassType(L, 1);
            FieldInfo field = type?.GetField(LuaDLL.Lua.lua_tostring(L, 2), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                field.SetValue(null, GetObject(L, 3, field.FieldType));
            LuaDLL.Lua.lua_pushboolean(L, field != null);
            return 1;
        }

        int PrivateAccessible(IntPtr L)
        {
            Type type = ClassType(L, 1);
            if (type != null)
                privateAccessible.Add(type);
            return 0;
        }

        Type ClassType(IntPtr L, int index)
        {
            var s = LuaDLL.Lua.State(L);
            if (s.Type(index) != LuaType.Table)
                return null;
            index = s.AbsIndex(index);
            s.PushString("UnderlyingSystemType");
            s.RawGet(index);
            Type type = FastGetCSObj(L, -1) as Type;
            s.Pop(1);
            return type;
        }
    }
}
