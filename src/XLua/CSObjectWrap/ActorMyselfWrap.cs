/*
 * Exposes ActorMyself to Lua through xLua with only a constructor, because the class has no
 * members to register. Calling the class table with no arguments creates an instance, and any
 * other argument count raises a Lua error.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ActorMyselfWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ActorMyself);
            // All counts are zero, leaving empty method, getter and setter tables.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A depth of 1 means only the class table was passed, so extra arguments are
                // refused.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ActorMyself instance = new ActorMyself();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ActorMyself constructor!");
        }
    }
}
