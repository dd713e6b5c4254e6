/*
 * Exposes ResourceLoader.AssetBundleLoadAgent to Lua through xLua. __Register puts six static
 * callbacks into the type's method table. It also gives the class table a constructor and two
 * constant fields. Each callback finds the ObjectTranslator for the Lua state, reads the agent
 * from stack index 1 and its arguments from the indexes after it, calls the matching C# method,
 * and returns how many values it pushed. A C# exception is caught and turned into a Lua error, so
 * it does not escape the native callback.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;
    using XLua.LuaDLL;

    public class ResourceLoaderAssetBundleLoadAgentWrap
    {
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls the class table, index 1 holds that table, so a stack top of 1
                // means no constructor arguments were given; any other count falls through to the
                // invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    ResourceLoader.AssetBundleLoadAgent push = new ResourceLoader.AssetBundleLoadAgent();
                    translator.Push(L, push);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                // Concatenating the exception uses its ToString, so the Lua error text carries the
                // exception type, message and stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to ResourceLoader.AssetBundleLoadAgent constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetAssetCache(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If the value at index 1 is not an AssetBundleLoadAgent, this cast throws
                // InvalidCastException, and the catch below reports it as a Lua error.
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                // The argument's type is not checked: lua_tostring turns a number into its string
                // form and gives null for nil or a missing argument, and that value goes straight
                // to GetAssetCache.
                string assetName = LuaDLL.Lua.lua_tostring(L, 2);
                ResourceLoader.AssetCache result = agent.GetAssetCache(assetName);
                translator.Push(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetAssetCache4AssetBundleName(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                string assetBundleName = LuaDLL.Lua.lua_tostring(L, 2);
                ResourceLoader.AssetCache result = agent.GetAssetCache4AssetBundleName(assetBundleName);
                translator.Push(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Reset(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                agent.Reset();
                // Reset yields nothing, so zero results are reported to Lua.
                return 0;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetAssetBundlePathInManifest(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                string name = LuaDLL.Lua.lua_tostring(L, 2);
                // lua_toboolean treats only nil and false as false, so leaving out the third
                // argument passes false, while 0 or an empty string passes true.
                bool flag = LuaDLL.Lua.lua_toboolean(L, 3);
                string result = agent.GetAssetBundlePathInManifest(name, flag);
                LuaDLL.Lua.lua_pushstring(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetAssetBundlePath(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                string first = LuaDLL.Lua.lua_tostring(L, 2);
                string second = LuaDLL.Lua.lua_tostring(L, 3);
                // As above, the flag at index 4 is false only for nil, false or a missing fourth
                // argument.
                bool flag = LuaDLL.Lua.lua_toboolean(L, 4);
                string result = agent.GetAssetBundlePath(first, second, flag);
                LuaDLL.Lua.lua_pushstring(L, result);
                return 1;
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m___GetDependencyCaches(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ResourceLoader.AssetBundleLoadAgent agent = (ResourceLoader.AssetBundleLoadAgent)translator.FastGetCSObj(L, 1);
                // Unlike the other methods, this one checks argument types to pick between two
                // call shapes, (name, flag) and (name) alone.
                int paramCount = LuaDLL.Lua.lua_gettop(L);
                // Example: ("x", true) gives a top of 3 with a string and a boolean, so this
                // branch runs; ("x", 1) has a top of 3 but a number at index 3, fails both
                // branches and reaches the invalid-arguments error.
                if (paramCount == 3
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
                {
                    string name = LuaDLL.Lua.lua_tostring(L, 2);
                    bool flag = LuaDLL.Lua.lua_toboolean(L, 3);
                    ResourceLoader.AssetCache[] result = agent.__GetDependencyCaches(name, flag);
                    translator.Push(L, result);
                    return 1;
                }
                if (paramCount == 2
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string name = LuaDLL.Lua.lua_tostring(L, 2);
                    // The one-argument form is the same call with the flag fixed at false.
                    ResourceLoader.AssetCache[] result = agent.__GetDependencyCaches(name, false);
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to ResourceLoader.AssetBundleLoadAgent.__GetDependencyCaches!");
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ResourceLoader.AssetBundleLoadAgent);
            // The counts match the registrations below: no metamethods, six methods, no getters
            // and no setters. Index -3 is the method table that BeginObjectRegister pushed.
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "GetAssetCache", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m_GetAssetCache));
            Utils.RegisterFunc(L, -3, "GetAssetCache4AssetBundleName", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m_GetAssetCache4AssetBundleName));
            Utils.RegisterFunc(L, -3, "Reset", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m_Reset));
            Utils.RegisterFunc(L, -3, "GetAssetBundlePathInManifest", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m_GetAssetBundlePathInManifest));
            Utils.RegisterFunc(L, -3, "GetAssetBundlePath", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m_GetAssetBundlePath));
            Utils.RegisterFunc(L, -3, "__GetDependencyCaches", new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap._m___GetDependencyCaches));
            // EndObjectRegister closes the object tables before BeginClassRegister pushes the
            // class tables, because both sets are addressed by negative indexes counted from the
            // stack top.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // __CreateInstance becomes the handler Lua runs when the class table is called; index
            // -4 in the next lines is that class table.
            Utils.BeginClassRegister(type, L, new lua_CSFunction(ResourceLoaderAssetBundleLoadAgentWrap.__CreateInstance), 3, 0, 0);
            // Adds two class fields, AssetPath and SplitStr, with the literal values given here;
            // Lua reads them from the class rather than from an agent instance.
            Utils.RegisterObject(L, translator, -4, "AssetPath", "Assets/ResNew");
            Utils.RegisterObject(L, translator, -4, "SplitStr", '_');
            Utils.EndClassRegister(type, L, translator);
        }
    }
}
