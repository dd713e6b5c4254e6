/*
 * Exposes ActorParent to Lua through xLua as two methods plus a no-argument constructor. Each
 * method reads self from stack slot 1 and calls through to the C# method. GetEntity pushes its
 * result back as one value, and Release pushes none. Any exception is raised in Lua as an error
 * prefixed with "c# exception:".
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ActorParentWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ActorParent);
            // Two methods and no getters or setters, matching the GetEntity and Release
            // registrations below.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 0, 0, -1);

            Utils.RegisterFunc(L, -3, "GetEntity", _m_GetEntity);
            Utils.RegisterFunc(L, -3, "Release", _m_Release);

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
                // Construction happens only when the class table is the sole argument.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ActorParent instance = new ActorParent();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ActorParent constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetEntity(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ActorParent self = (ActorParent)translator.FastGetCSObj(L, 1);
                Entity.EntityParent entity = self.GetEntity();
                // GetEntity as shown returns null, so Lua receives nil here and should test for
                // it.
                translator.Push(L, entity);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Release(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ActorParent self = (ActorParent)translator.FastGetCSObj(L, 1);
                // Release does nothing, so this call changes no state.
                self.Release();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
