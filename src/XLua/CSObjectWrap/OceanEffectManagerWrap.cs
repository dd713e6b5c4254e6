/*
 * Exposes OceanEffectManager to Lua through xLua. It registers five instance methods, a read-only
 * EffectAbDic, a readable and writable m_effectDic, and a constructor that takes no arguments.
 * Each callback fetches the translator for the Lua state, reads the target object from slot 1 and
 * any arguments from later slots, calls the C# member, and pushes any result. InitOceanEffect
 * takes a Lua value converted to System.Action and hands Lua the IEnumerator it returns. C#
 * exceptions in any callback become Lua errors that carry the exception text.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;

    public class OceanEffectManagerWrap
    {
        public OceanEffectManagerWrap()
        {
        }
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
            System.Type cls = typeof(OceanEffectManager);
            // The counts 0, 5, 2, 1 equal the registrations below: five methods, two getters and
            // one setter. EffectAbDic has a getter but no setter, so Lua can read it but not
            // assign it.
            Utils.BeginObjectRegister(cls, L, _transform, 0, 5, 2, 1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitOceanEffect", _m_InitOceanEffect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetEffect", _m_GetEffect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RecycleEffect", _m_RecycleEffect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReleaseEffect", _m_ReleaseEffect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EffectAbDic", _g_get_EffectAbDic);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_effectDic", _g_get_m_effectDic);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_effectDic", _s_set_m_effectDic);
            Utils.EndObjectRegister(cls, L, _transform, null, null, null, null, null);

            // Only the constructor is installed on the class table; no static members are
            // registered.
            Utils.BeginClassRegister(cls, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(cls, L, _transform);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack of exactly one value constructs the object; any other count reaches
                // the error at the end.
                if (LuaAPI.lua_gettop(L) == 1)
                {

                    OceanEffectManager __cl_gen_ret = new OceanEffectManager();
                    _transform.Push(L, __cl_gen_ret);

                    return 1;
                }

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to OceanEffectManager constructor!");
        }

        /// <summary>
        /// Forwards to the object's Destroy with no arguments and returns no values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);

                _this.Destroy();

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitOceanEffect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);

                // GetDelegate turns the Lua value in slot 2 into a System.Action, which lets a Lua
                // function be passed as the callback.
                System.Action callback = _transform.GetDelegate<System.Action>(L, 2);

                // The returned IEnumerator is not advanced here. It is pushed to Lua as the one
                // result, and the Lua caller decides how to drive it.
                System.Collections.IEnumerator __cl_gen_ret = _this.InitOceanEffect(callback);
                _transform.PushAny(L, __cl_gen_ret);

                return 1;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetEffect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);

                // The two strings are read from slots 2 and 3 in that order, effectAb first and
                // then effectName. Swapping them at the Lua call swaps them here too.
                string effectAb = LuaAPI.lua_tostring(L, 2);
                string effectName = LuaAPI.lua_tostring(L, 3);

                UnityEngine.GameObject __cl_gen_ret = _this.GetEffect( effectAb, effectName );
                // The GameObject returned by GetEffect is pushed as the single result.
                _transform.Push(L, __cl_gen_ret);

                return 1;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RecycleEffect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);

                // Slot 2 is converted to GameObject before RecycleEffect receives it. A value of
                // another type can fail the cast and surface as a Lua error.
                UnityEngine.GameObject effectObj = (UnityEngine.GameObject)_transform.GetObject(L, 2, typeof(UnityEngine.GameObject));

                _this.RecycleEffect( effectObj );

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ReleaseEffect(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);

                // Forwards to ReleaseEffect with no arguments and returns nothing to Lua.
                _this.ReleaseEffect();

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        /// <summary>
        /// Pushes the EffectAbDic value itself to Lua. Because no setter is registered, Lua can use
        /// what it gets but cannot replace the member.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_EffectAbDic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);
                _transform.Push(L, _this.EffectAbDic);
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 1;
        }

        /// <summary>
        /// Pushes the current m_effectDic dictionary as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_effectDic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);
                _transform.Push(L, _this.m_effectDic);
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 1;
        }

        /// <summary>
        /// Assigns m_effectDic the dictionary converted from slot 2. The whole reference is
        /// replaced, and no entries are merged into the old dictionary.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_effectDic(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanEffectManager _this = (OceanEffectManager)_transform.FastGetCSObj(L, 1);
                _this.m_effectDic = (System.Collections.Generic.Dictionary<string, OceanEffectElement>)_transform.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, OceanEffectElement>));

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 0;
        }
    }
}
