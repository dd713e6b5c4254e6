/*
 * Exposes ResourceLoader.AssetCache to Lua through xLua. The Lua side gets three methods
 * (IsUnused, Retain, Release), five property getters, one setter for ReferenceCount and a
 * constructor that takes no arguments. __Register puts each static callback into the object's
 * method, getter or setter table. Lua then calls them with the cache userdata at stack index 1.
 * Each callback gets the ObjectTranslator for the state, casts index 1 to AssetCache and does one
 * call or property access. It returns the number of values pushed: one for IsUnused and the
 * getters, zero for Retain, Release and the setter. Exceptions come back as Lua errors that carry
 * the exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using XLua.LuaDLL;

    public class ResourceLoaderAssetCacheWrap
    {
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Index 1 is the class table being called, so only a call with no further
                // arguments builds a cache; any extra argument leads to the invalid-arguments
                // error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    ResourceLoader.AssetCache push = new ResourceLoader.AssetCache();
                    translator.Push(L, push);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to ResourceLoader.AssetCache constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_IsUnused(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A value at index 1 that is not an AssetCache fails this cast with
                // InvalidCastException, which the catch reports as a Lua error.
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // The C# bool is pushed as a Lua boolean, so Lua can test it directly in an if.
                bool result = cache.IsUnused();
                LuaDLL.Lua.lua_pushboolean(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Retain(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // Retain only forwards to the cache and pushes nothing. This wrapper never calls
                // Release on its own, so pairing each Retain with a Release is left to the Lua
                // caller.
                cache.Retain();
                return 0;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Release(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                cache.Release();
                return 0;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_Name(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // The getters push inside the try and return their single result after it, so a
                // thrown exception returns from the catch before reaching that return.
                LuaDLL.Lua.lua_pushstring(L, cache.Name);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AssetBundle(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // AssetBundle, AssetState and Dependencies go through the general translator.Push,
                // which chooses how to represent the value in Lua, instead of a push call for one
                // fixed type.
                translator.Push(L, cache.AssetBundle);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_AssetState(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                translator.Push(L, cache.AssetState);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_Dependencies(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                translator.Push(L, cache.Dependencies);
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
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // The count is pushed as a Lua integer.
                LuaDLL.Lua.xlua_pushinteger(L, cache.ReferenceCount);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_ReferenceCount(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetCache cache = (ResourceLoader.AssetCache)translator.FastGetCSObj(L, 1);
                // The new count is read from index 2, after the cache at index 1, and written
                // directly. Lua can set any integer here without going through Retain or Release.
                cache.ReferenceCount = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            // Setters leave nothing on the stack, so zero results are reported.
            return 0;
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ResourceLoader.AssetCache);
            // The counts match the registrations below: no metamethods, three methods, five
            // getters, one setter.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 5, 1, -1);
            Utils.RegisterFunc(L, -3, "IsUnused", new lua_CSFunction(ResourceLoaderAssetCacheWrap._m_IsUnused));
            Utils.RegisterFunc(L, -3, "Retain", new lua_CSFunction(ResourceLoaderAssetCacheWrap._m_Retain));
            Utils.RegisterFunc(L, -3, "Release", new lua_CSFunction(ResourceLoaderAssetCacheWrap._m_Release));
            // Index -2 is the getter table, so Lua reads these names as properties, for example
            // cache.Name, rather than calling them as methods.
            Utils.RegisterFunc(L, -2, "Name", new lua_CSFunction(ResourceLoaderAssetCacheWrap._g_get_Name));
            Utils.RegisterFunc(L, -2, "AssetBundle", new lua_CSFunction(ResourceLoaderAssetCacheWrap._g_get_AssetBundle));
            Utils.RegisterFunc(L, -2, "AssetState", new lua_CSFunction(ResourceLoaderAssetCacheWrap._g_get_AssetState));
            Utils.RegisterFunc(L, -2, "Dependencies", new lua_CSFunction(ResourceLoaderAssetCacheWrap._g_get_Dependencies));
            Utils.RegisterFunc(L, -2, "ReferenceCount", new lua_CSFunction(ResourceLoaderAssetCacheWrap._g_get_ReferenceCount));
            // ReferenceCount is registered a second time, at -1, the setter table, so an
            // assignment like cache.ReferenceCount = n in Lua goes here, while reads use the
            // getter above.
            Utils.RegisterFunc(L, -1, "ReferenceCount", new lua_CSFunction(ResourceLoaderAssetCacheWrap._s_set_ReferenceCount));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // __CreateInstance handles calls to the class; no static fields are registered before
            // EndClassRegister.
            Utils.BeginClassRegister(type, L, new lua_CSFunction(ResourceLoaderAssetCacheWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
    }
}
