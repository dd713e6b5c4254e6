/*
 * Exposes ActorFishFlock to Lua through xLua as three methods and a no-argument constructor. Each
 * callback reads self from slot 1 and any arguments from later slots, then calls the C# method.
 * Only IsBeCovered pushes a result, which it returns to Lua as a boolean. Exceptions become Lua
 * errors prefixed with "c# exception:".
 */
using System;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class ActorFishFlockWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(ActorFishFlock);
            // No metamethods, 3 methods and no getters or setters, matching the three
            // registrations below.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);

            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "IsBeCovered", _m_IsBeCovered);
            Utils.RegisterFunc(L, -3, "__CheckHuntingFood", _m___CheckHuntingFood);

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
                // Only a call on the bare class table, with no extra arguments, constructs an
                // instance.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ActorFishFlock instance = new ActorFishFlock();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ActorFishFlock constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ActorFishFlock self = (ActorFishFlock)translator.FastGetCSObj(L, 1);
                // lua_tonumber returns 0 for a value that cannot convert to a number, so a wrong
                // argument becomes a zero live time rather than an error.
                float liveTime = (float)LuaAPI.lua_tonumber(L, 2);
                Vector3 bornPosition;
                // Reads slot 3 into a Vector3 struct, so Lua must pass something the translator
                // can convert to Vector3.
                translator.Get(L, 3, out bornPosition);
                self.Init(liveTime, bornPosition);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_IsBeCovered(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ActorFishFlock self = (ActorFishFlock)translator.FastGetCSObj(L, 1);
                FishFlockEntity fishFlock = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
                bool covered = self.IsBeCovered(fishFlock);
                // Pushes the single boolean result, so one value is returned to Lua.
                LuaAPI.lua_pushboolean(L, covered);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m___CheckHuntingFood(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                ActorFishFlock self = (ActorFishFlock)translator.FastGetCSObj(L, 1);
                self.__CheckHuntingFood();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
    }
}
