// Stands in for XLua's reflection access: members of types that have no generated wrapper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        /// <summary>
        /// XLua itself also maps op_Equality, op_UnaryNegation and op_Modulus (to __eq, __unm and
        /// __mod) among others, while this stub maps only these six, so those other operators on a
        /// reflected type are never routed to C# here.
        /// </summary>
        static readonly Dictionary<string, string> operators = new Dictionary<string, string>
        {
            { "__add", "op_Addition" }, { "__sub", "op_Subtraction" }, { "__mul", "op_Multiply" },
            { "__div", "op_Division" }, { "__lt", "op_LessThan" }, { "__le", "op_LessThanOrEqual" },
        };

        void ReflectionWrap(IntPtr L, Type type)
        {
            var s = LuaDLL.Lua.State(L);
            int tid = TypeId(type);
            NewTypeMetatable(s, type);
            SetReflectIndexers(s, tid, false);
            if (typeof(Delegate).IsAssignableFrom(type) && type.GetMethod("Invoke") is MethodInfo invoke)
            {
                PushCSFunction(L, new MethodGroup(this, type.Name, new MethodBase[] { invoke }, 2, true, null).Call);
                s.SetField(-2, "__call");
            }
            foreach (var op in operators)
            {
                MethodBase[] methods = Array.FindAll(type.GetMethods(BindingFlags.Public | BindingFlags.Static), m => m.Name == op.Value);
                if (methods.Length == 0)
                    continue;
                PushCSFunction(L, new MethodGroup(this, op.Value, methods, 1, false, null).Call);
                s.SetField(-2, op.Key);
            }
            s.Pop(1);

            NewClassTable(L, type);
            s.NewTable();
            SetReflectIndexers(s, tid, true);
            ConstructorInfo[] constructors = type.GetConstructors();
            if (constructors.Length > 0 || type.IsValueType)
            {
                PushCSFunction(L, new MethodGroup(this, type.FullName, constructors, 2, false, type.IsValueType ? type : null).Call);
                s.SetField(-2, "__call");
            }
            s.SetMetaTable(-2);
            s.Pop(1);
        }

        void SetReflectIndexers(KeraLua.Lua s, int tid, bool isStatic)
        {
            foreach (string name in new[] { "index", "newindex" })
            {
                PushHelper(s, "reflect_" + name);
                s.PushInteger(tid);
                s.PushBoolean(isStatic);
                Call(s, 2, 1);
                s.SetField(-2, "__" + name);
            }
        }

        BindingFlags Flags(Type type, bool isStatic)
        {
            return BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance)
                | (privateAccessible.Contains(type) ? BindingFlags.NonPublic : 0);
        }

        static Type ElementType(IList list)
        {
            Type type = list.GetType();
            return type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
        }

        // reflect_get(tid, static, obj, key): (true, method or nested class) to cache, or (false, value).
        int ReflectGet(IntPtr L)
        {
            var s = LuaDLL.Lua.State(L);
            Type type = types[(int)s.ToInteger(1)];
            bool isStatic = s.ToBoolean(2);
            object target = isStatic ? null : FastGetCSObj(L, 3);
            string name = s.Type(4) == LuaType.String ? LuaDLL.Lua.lua_tostring(L, 4) : null;
            if (name == null)
            {
                s.PushBoolean(false);
                if (target is IList list && s.IsInteger(4))
                    PushAny(L, list[(int)s.ToInteger(4)]);
                else
                    s.PushNil();
                return 2;
            }

            var methods = new List<MethodBase>();
            foreach (MemberInfo member in type.GetMember(name, Flags(type, isStatic)))
            {
                if (member is FieldInfo field)
                {
                    s.PushBoolean(false);
                    PushAny(L, field.GetValue(target));
                    return 2;
                }
                if (member is PropertyInfo property && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    s.PushBoolean(false);
                    PushAny(L, property.GetValue(target));
                    return 2;
                }
                if (member is MethodInfo method && !method.ContainsGenericParameters)
                    methods.Add(method);
            }
            if (methods.Count > 0)
            {
                s.PushBoolean(true);
                PushCSFunction(L, new MethodGroup(this, name, methods.ToArray(), isStatic ? 1 : 2, !isStatic, null).Call);
                return 2;
            }
            Type nested = isStatic ? type.GetNestedType(name, Flags(type, true)) : null;
            s.PushBoolean(nested != null);
            if (nested != null)
                PushClassTable(L, nested);
            else
                s.PushNil();
            return 2;
        }

        // reflect_set(tid, static, obj, key, value)
        int ReflectSet(IntPtr L)
        {
            var s = LuaDLL.Lua.State(L);
            Type type = types[(int)s.ToInteger(1)];
            bool isStatic = s.ToBoolean(2);
            object target = isStatic ? null : FastGetCSObj(L, 3);
            if (target is IList list && s.IsInteger(4))
            {
                list[(int)s.ToInteger(4)] = GetObject(L, 5, ElementType(list));
                return 0;
            }
            string name = LuaDLL.Lua.lua_tostring(L, 4);
            foreach (MemberInfo member in type.GetMember(name ?? "", Flags(type, isStatic)))
            {
                if (member is FieldInfo field)
                {
                    field.SetValue(target, GetObject(L, 5, field.FieldType));
                    return 0;
                }
                if (member is PropertyInfo property && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, GetObject(L, 5, property.PropertyType));
                    return 0;
                }
            }
            return LuaDLL.Lua.luaL_error(L, "no such field: " + type.FullName + "." + name);
        }

        // Calls the first overload whose parameters take the Lua arguments from slot `first` on.
        class MethodGroup
        {
            readonly ObjectTranslator translator;
            readonly string name;
            readonly MethodBase[] methods;
            readonly int first;
            readonly bool withSelf;
            readonly Type defaultStruct;

            internal MethodGroup(ObjectTranslator translator, string name, MethodBase[] methods, int first, bool withSelf, Type defaultStruct)
            {
                this.translator = translator;
                this.name = name;
                this.methods = methods;
                this.first = first;
                this.withSelf = withSelf;
                this.defaultStruct = defaultStruct;
            }

            internal int Call(IntPtr L)
            {
                int top = LuaDLL.Lua.lua_gettop(L);
                object self = withSelf ? translator.FastGetCSObj(L, 1) : null;
                foreach (MethodBase method in methods)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    object[] args = Arguments(L, parameters, top);
                    if (args == null)
                        continue;
                    object result;
                    try
                    {
                        result = method is ConstructorInfo constructor ? constructor.Invoke(args) : method.Invoke(self, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        return LuaDLL.Lua.luaL_error(L, "c# exception:" + e.InnerException);
                    }
                    int count = 0;
                    if (method is ConstructorInfo || ((MethodInfo)method).ReturnType != typeof(void))
                    {
                        translator.PushAny(L, result);
                        count++;
                    }
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (parameters[i].ParameterType.IsByRef)
                        {
                            translator.PushAny(L, args[i]);
                            count++;
                        }
                    }
                    return count;
                }
                if (defaultStruct != null && top < first)
                {
                    translator.PushAny(L, Activator.CreateInstance(defaultStruct));
                    return 1;
                }
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to " + name);
            }

            /// <summary>
            /// Each Lua argument is matched to exactly one parameter here, so a params parameter is
            /// not filled from several trailing arguments as XLua's reflection does.
            /// </summary>
            object[] Arguments(IntPtr L, ParameterInfo[] parameters, int top)
            {
                var args = new object[parameters.Length];
                int slot = first;
                for (int i = 0; i < parameters.Length; i++)
                {
                    ParameterInfo parameter = parameters[i];
                    Type type = parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;
                    if (parameter.IsOut)
                    {
                        args[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
                    }
                    else if (slot > top)
                    {
                        if (!parameter.HasDefaultValue)
                            return null;
                        args[i] = parameter.DefaultValue;
                    }
                    else
                    {
                        if (!translator.Assignable(L, slot, type))
                            return null;
                        args[i] = translator.GetObject(L, slot++, type);
                    }
                }
                return slot > top ? args : null;
            }
        }
    }
}
