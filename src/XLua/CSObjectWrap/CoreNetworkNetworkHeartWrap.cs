/*
 * Makes NetworkHeart usable from Lua through xLua. __Register fills the instance method table with
 * five method callbacks. It fills the class table with a constructor plus getters and setters for
 * the three static fields. Each callback reads its arguments from the Lua stack, calls into
 * NetworkHeart, pushes any result and returns how many values it pushed. A C# exception thrown
 * inside a callback is turned into a Lua error that carries the exception text.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;

    public class CoreNetworkNetworkHeartWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Core.Network.NetworkHeart);
            // The count arguments size the instance tables: no metamethods, five methods and no
            // instance getters or setters. This matches the five RegisterFunc calls below, so the
            // 5 should be kept in step when a method is added.
            Utils.BeginObjectRegister(type, L, translator, 0, 5, 0, 0, -1);

            Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartHeart", _m_StartHeart);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetCount", _m_ResetCount);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangeNetworkState", _m_ChangeNetworkState);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "__IsInternetReachability", _m___IsInternetReachability);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the class's constructor. The 3 and 3 match the static
            // getters and setters registered next for HeartInterval, MaxMissConnectCount and
            // isOpenHeartBeat.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 3, 3);

            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "HeartInterval", _g_get_HeartInterval);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "MaxMissConnectCount", _g_get_MaxMissConnectCount);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "isOpenHeartBeat", _g_get_isOpenHeartBeat);

            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "HeartInterval", _s_set_HeartInterval);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "MaxMissConnectCount", _s_set_MaxMissConnectCount);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "isOpenHeartBeat", _s_set_isOpenHeartBeat);

            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua calls the class table, so slot 1 holds that table and the real argument sits
                // in slot 2; exactly one argument, nil or a string, is accepted. NetworkHeart("a")
                // and NetworkHeart(nil) construct an object. NetworkHeart() leaves the top at 1
                // and NetworkHeart(5) fails the type test, and both fall through to the
                // invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    // The constructor ignores the string, so a nil argument makes no difference.
                    string str = LuaAPI.lua_tostring(L, 2);

                    Core.Network.NetworkHeart created = new Core.Network.NetworkHeart(str);

                    translator.Push(L, created);
                    return 1;
                }
            }
            catch (System.Exception exception)
            {
                // luaL_error raises a Lua error with the exception text, so the Lua caller gets an
                // error instead of a return value; every callback below repeats this pattern.
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            // Reached only when the argument count or type check above fails.
            return LuaAPI.luaL_error(L, "invalid arguments to Core.Network.NetworkHeart constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_StartHeart(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Instance methods are called with colon syntax, so slot 1 is the NetworkHeart
                // itself and the arguments start at slot 2.
                Core.Network.NetworkHeart target = (Core.Network.NetworkHeart)translator.FastGetCSObj(L, 1);

                // The Lua function in slot 2 is wrapped as a System.Action. StartHeart stores it
                // as the failure callback, so it stays referenced until a later StartHeart
                // replaces it.
                System.Action action = translator.GetDelegate<System.Action>(L, 2);

                target.StartHeart(action);

                // StartHeart returns nothing, so nothing is pushed and the count is zero.
                return 0;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_ResetCount(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.NetworkHeart target = (Core.Network.NetworkHeart)translator.FastGetCSObj(L, 1);

                target.ResetCount();

                return 0;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_Release(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.NetworkHeart target = (Core.Network.NetworkHeart)translator.FastGetCSObj(L, 1);

                target.Release();

                return 0;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_ChangeNetworkState(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.NetworkHeart target = (Core.Network.NetworkHeart)translator.FastGetCSObj(L, 1);

                proxy.NetworkState state;
                // translator.Get converts the Lua value in slot 2 to a NetworkState enum value
                // before it is stored.
                translator.Get(L, 2, out state);

                target.ChangeNetworkState(state);

                return 0;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m___IsInternetReachability(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.NetworkHeart target = (Core.Network.NetworkHeart)translator.FastGetCSObj(L, 1);

                bool reachable = target.__IsInternetReachability();
                LuaAPI.lua_pushboolean(L, reachable);

                // One result: the boolean pushed just above.
                return 1;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_HeartInterval(RealStatePtr L)
        {
            try
            {
                // Static getters take no object and push the field's value at the time of the
                // call, so Lua sees the latest C# value.
                LuaAPI.xlua_pushinteger(L, Core.Network.NetworkHeart.HeartInterval);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_MaxMissConnectCount(RealStatePtr L)
        {
            try
            {
                LuaAPI.xlua_pushinteger(L, Core.Network.NetworkHeart.MaxMissConnectCount);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_isOpenHeartBeat(RealStatePtr L)
        {
            try
            {
                LuaAPI.lua_pushboolean(L, Core.Network.NetworkHeart.isOpenHeartBeat);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_HeartInterval(RealStatePtr L)
        {
            try
            {
                // Static setters read the new value from slot 1. StartHeart passes HeartInterval
                // by value when it registers the timer, so a change here does not alter the
                // interval already handed to a running timer.
                Core.Network.NetworkHeart.HeartInterval = LuaAPI.xlua_tointeger(L, 1);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_MaxMissConnectCount(RealStatePtr L)
        {
            try
            {
                Core.Network.NetworkHeart.MaxMissConnectCount = LuaAPI.xlua_tointeger(L, 1);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_isOpenHeartBeat(RealStatePtr L)
        {
            try
            {
                // lua_toboolean follows Lua truthiness: only nil and false give false, so
                // assigning 0 sets the flag to true. Writing false here leaves any registered
                // timer in place, and Release then skips DelTimer because it tests this flag.
                Core.Network.NetworkHeart.isOpenHeartBeat = LuaAPI.lua_toboolean(L, 1);
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return 0;
        }
    }
}
