// Stands in for XLua's LuaBase and DelegateBridge: C# handles on Lua values kept in the registry.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace XLua
{
    /// <summary>
    /// XLua's LuaBase is abstract and disposable, and hands its registry reference back to the
    /// environment when it is disposed or finalized. This stub has neither Dispose nor a finalizer,
    /// so nothing here ever releases the reference it holds.
    /// </summary>
    public class LuaBase
    {
        protected internal int luaReference;
        protected internal LuaEnv luaEnv;

        public LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }
    }

    public class DelegateBridge : LuaBase
    {
        static readonly MethodInfo invokeMethod = typeof(DelegateBridge).GetMethod(nameof(Invoke), BindingFlags.NonPublic | BindingFlags.Instance);

        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        internal object Invoke(Type returnType, object[] args)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.L;
                ObjectTranslator translator = luaEnv.translator;
                int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
                LuaDLL.Lua.lua_getref(L, luaReference);
                foreach (object arg in args)
                    translator.PushAny(L, arg);
                bool hasResult = returnType != typeof(void);
                if (LuaDLL.Lua.lua_pcall(L, args.Length, hasResult ? 1 : 0, errFunc) != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                object result = hasResult ? translator.GetObject(L, errFunc + 1, returnType) : null;
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                if (result == null && hasResult && returnType.IsValueType)
                    result = Activator.CreateInstance(returnType);
                return result;
            }
        }

        // A delegate of the given type whose calls run this Lua function.
        internal Delegate CreateDelegate(Type delegateType)
        {
            MethodInfo signature = delegateType.GetMethod("Invoke");
            ParameterExpression[] parameters = signature.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(this), invokeMethod, Expression.Constant(signature.ReturnType),
                Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
            Expression body = signature.ReturnType == typeof(void) ? call : Expression.Convert(call, signature.ReturnType);
            return Expression.Lambda(delegateType, body, parameters).Compile();
        }

        public void __Gen_Delegate_Imp8(object p0)
        {
            Invoke(typeof(void), new[] { p0 });
        }

        public void __Gen_Delegate_Imp9(object p0, bool p1)
        {
            Invoke(typeof(void), new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp11(object p0, object p1)
        {
            Invoke(typeof(void), new[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp16(object p0, string p1, string p2)
        {
            Invoke(typeof(void), new[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp17(object p0, float p1)
        {
            Invoke(typeof(void), new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp22(object p0, string p1, string p2, object p3)
        {
            Invoke(typeof(void), new[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp23(object p0, string p1, string p2, bool p3)
        {
            Invoke(typeof(void), new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp24(object p0, object p1, object p2, float p3, bool p4)
        {
            Invoke(typeof(void), new object[] { p0, p1, p2, p3, p4 });
        }
    }
}
