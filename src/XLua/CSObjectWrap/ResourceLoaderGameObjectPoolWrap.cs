/*
 * Exposes ResourceLoader.GameObjectPool to Lua as a read-only view. The Lua side gets one method,
 * CanAutoRelease, and six property getters, with no setters and no usable constructor. Calling the
 * class always raises an error, so Lua can only work with pools it receives from C#. Each callback
 * finds the ObjectTranslator for the state, casts stack index 1 to GameObjectPool, pushes one
 * value with a push call suited to the property's type, and returns 1. If an exception is thrown,
 * it is reported as a Lua error instead.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using XLua.LuaDLL;

    public class ResourceLoaderGameObjectPoolWrap
    {
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            // This never reads the stack or creates a pool; it always raises a Lua error, whatever
            // arguments the call was given.
            return LuaDLL.Lua.luaL_error(L, "ResourceLoader.GameObjectPool does not have a constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_CanAutoRelease(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A value at index 1 that is not a GameObjectPool fails this cast with
                // InvalidCastException, which the catch turns into a Lua error.
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                // The result is pushed as a Lua boolean, giving Lua exactly one return value.
                bool result = pool.CanAutoRelease();
                LuaDLL.Lua.lua_pushboolean(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AssetName(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                // AssetName and AbName below are pushed as Lua strings.
                LuaDLL.Lua.lua_pushstring(L, pool.AssetName);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AbName(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushstring(L, pool.AbName);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AutoRecycle(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                // AutoRecycle is pushed as a Lua boolean, so Lua sees true or false rather than a
                // number.
                LuaDLL.Lua.lua_pushboolean(L, pool.AutoRecycle);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AutoRecycleDuration(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                // lua_pushnumber turns the duration into a Lua floating-point number, whatever
                // numeric type the property has in C#.
                LuaDLL.Lua.lua_pushnumber(L, pool.AutoRecycleDuration);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_ReferenceCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                // ReferenceCount here and FreeCount below are pushed as Lua integers. Unlike the
                // AssetCache count, neither has a setter, so Lua can read them but not change
                // them.
                LuaDLL.Lua.xlua_pushinteger(L, pool.ReferenceCount);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_FreeCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.GameObjectPool pool = (ResourceLoader.GameObjectPool)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, pool.FreeCount);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ResourceLoader.GameObjectPool);
            // The counts match the registrations below: no metamethods, one method, six getters,
            // zero setters. Nothing is added to the setter table, so this wrapper offers no
            // handler for assigning these properties from Lua.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 6, 0, -1);
            Utils.RegisterFunc(L, -3, "CanAutoRelease", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._m_CanAutoRelease));
            // Index -2 is the getter table, so Lua reads these as fields, for example
            // pool.FreeCount.
            Utils.RegisterFunc(L, -2, "AssetName", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_AssetName));
            Utils.RegisterFunc(L, -2, "AbName", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_AbName));
            Utils.RegisterFunc(L, -2, "AutoRecycle", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_AutoRecycle));
            Utils.RegisterFunc(L, -2, "AutoRecycleDuration", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_AutoRecycleDuration));
            Utils.RegisterFunc(L, -2, "ReferenceCount", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_ReferenceCount));
            Utils.RegisterFunc(L, -2, "FreeCount", new lua_CSFunction(ResourceLoaderGameObjectPoolWrap._g_get_FreeCount));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // The class table gets only the constructor that always errors; no static fields are
            // registered.
            Utils.BeginClassRegister(type, L, new lua_CSFunction(ResourceLoaderGameObjectPoolWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
    }
}
