/*
 * Binds three game types into Lua through xLua: each wrapper class has a __Register method that
 * builds the Lua object and class tables for its type, and private static callbacks that Lua
 * invokes. Every callback looks up the ObjectTranslator for the given Lua state and reads its
 * arguments by stack position. It then calls the C# member, pushes any results and returns how
 * many it pushed. Any C# exception inside a callback becomes a Lua error carrying the exception
 * text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Exposes only a constructor and the static AvoidObstacles to Lua; no instance members are
    /// registered, so every object-side count is zero.
    /// </summary>
    public class ObstacleCheckWrap
    {
        public ObstacleCheckWrap() { }
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator obj = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ObstacleCheck);
            // Registration runs in Begin/End pairs; between them, RegisterFunc targets tables that
            // the Begin call left on the Lua stack, addressed by negative index.
            Utils.BeginObjectRegister(type, L, obj, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, obj, null, null, null, null, null);
            // The method count here is 2 while one static function is registered below; the other
            // wrappers pass 1 with none registered, so this count runs one above the static
            // functions added.
            Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
            // Index -4 addresses the class table for static members, whereas instance methods in
            // the other wrappers go to -3.
            Utils.RegisterFunc(L, -4, "AvoidObstacles", _m_AvoidObstacles_xlua_st_);
            Utils.EndClassRegister(type, L, obj);
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack holding exactly one value leads to construction, which takes no
                // arguments; any other count falls through to the invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    ObstacleCheck gen_ret = new ObstacleCheck();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                // luaL_error raises the Lua error itself; the return only fits the callback's int
                // signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ObstacleCheck constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_AvoidObstacles_xlua_st_(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Arguments are positional: transform at 1, direction at 2, end position at 3 and
                // the maximum count at 4.
                UnityEngine.Transform _transform = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
                UnityEngine.Vector3 _dire;
                translator.Get(L, 2, out _dire);
                UnityEngine.Vector3 _endPos;
                translator.Get(L, 3, out _endPos);
                int _maxCount = LuaAPI.xlua_tointeger(L, 4);
                // _dire is passed by ref, so AvoidObstacles may replace the direction; the value
                // after the call is what gets pushed and written back below.
                bool gen_ret = ObstacleCheck.AvoidObstacles(_transform, ref _dire, _endPos, _maxCount);
                LuaAPI.lua_pushboolean(L, gen_ret);
                // Results go back in order: first the boolean, then the direction as it stands
                // after the call.
                translator.PushUnityEngineVector3(L, _dire);
                // Besides returning it, this writes the new direction into the value at argument
                // 2, so the caller's own vector reflects the change too.
                translator.UpdateUnityEngineVector3(L, 2, _dire);
                // Two results: the boolean and the updated direction.
                return 2;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
    public class OceanBubbleEffectManagerWrap
    {
        public OceanBubbleEffectManagerWrap() { }
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator obj = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(OceanBubbleEffectManager);
            // Two instance methods, matching the two RegisterFunc calls at -3 below; no static
            // functions are added to the class table.
            Utils.BeginObjectRegister(type, L, obj, 0, 2, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            Utils.EndObjectRegister(type, L, obj, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, obj);
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    OceanBubbleEffectManager gen_ret = new OceanBubbleEffectManager();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to OceanBubbleEffectManager constructor!");
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Instance calls expect the object itself at argument 1, as with Lua's colon
                // syntax; a value of another C# type makes this cast throw, and the catch turns
                // that into a Lua error.
                OceanBubbleEffectManager gen_to_be_invoked = (OceanBubbleEffectManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Init();
                // Init returns nothing, so zero results are reported to Lua.
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                OceanBubbleEffectManager gen_to_be_invoked = (OceanBubbleEffectManager)translator.FastGetCSObj(L, 1);
                // Destroy runs on the same argument-1 object and pushes nothing back.
                gen_to_be_invoked.Destroy();
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
    public class OceanBubbleEffectWrap
    {
        public OceanBubbleEffectWrap() { }
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator obj = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(OceanBubbleEffect);
            // Four instance methods, one per RegisterFunc call that follows, all placed at -3.
            Utils.BeginObjectRegister(type, L, obj, 0, 4, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "IsFree", _m_IsFree);
            Utils.EndObjectRegister(type, L, obj, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, obj);
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    OceanBubbleEffect gen_ret = new OceanBubbleEffect();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to OceanBubbleEffect constructor!");
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                OceanBubbleEffect gen_to_be_invoked = (OceanBubbleEffect)translator.FastGetCSObj(L, 1);
                // After the object at 1, Init reads the target transform at 2, then the url and
                // the scaling animation name as strings at 3 and 4.
                UnityEngine.Transform target = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                string url = LuaAPI.lua_tostring(L, 3);
                string scalingAnim = LuaAPI.lua_tostring(L, 4);
                gen_to_be_invoked.Init(target, url, scalingAnim);
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                OceanBubbleEffect gen_to_be_invoked = (OceanBubbleEffect)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Destroy();
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Show(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                OceanBubbleEffect gen_to_be_invoked = (OceanBubbleEffect)translator.FastGetCSObj(L, 1);
                // Show takes no arguments beyond the object and returns no results.
                gen_to_be_invoked.Show();
                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_IsFree(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                OceanBubbleEffect gen_to_be_invoked = (OceanBubbleEffect)translator.FastGetCSObj(L, 1);
                // The boolean from IsFree is pushed as the single result, hence the return of 1.
                bool gen_ret = gen_to_be_invoked.IsFree();
                LuaAPI.lua_pushboolean(L, gen_ret);
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
