/*
 * Registers OceanEffectElement with xLua so that Lua can construct it and nothing more. The object
 * registration has all counts at zero and no members, and the class registration installs
 * __CreateInstance. In Lua, instances are therefore opaque values with no fields or methods
 * reachable.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;

    public class OceanEffectElementWrap
    {
        public OceanEffectElementWrap()
        {
        }
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
            System.Type cls = typeof(OceanEffectElement);
            Utils.BeginObjectRegister(cls, L, _transform, 0, 0, 0, 0);
            Utils.EndObjectRegister(cls, L, _transform, null, null, null, null, null);

            Utils.BeginClassRegister(cls, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(cls, L, _transform);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                // Follows the same rule as the other wrappers: exactly one stack value constructs
                // the object, and any other count reaches the invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {

                    OceanEffectElement __cl_gen_ret = new OceanEffectElement();
                    _transform.Push(L, __cl_gen_ret);

                    return 1;
                }

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to OceanEffectElement constructor!");
        }
    }
}
