/*
 * Exposes UI.BalloonItem to Lua through xLua. __Register fills the instance metatable with six
 * methods plus getters and setters for IsTvSelect, TvSkipY and FishID, then builds a class table
 * whose only constructor takes no arguments. Every callback finds the translator for the calling
 * state, takes the balloon from slot 1, converts later slots to int, bool, float or nothing, calls
 * the member, and returns the number of values it pushed. Numbers pass through Lua as doubles, so
 * float members are narrowed on the way in and widened on the way out. A C# exception becomes a
 * Lua error carrying the exception text.
 */
using System;
using XLua;


namespace XLua.CSObjectWrap
{
    public class UIBalloonItemWrap
    {
        public UIBalloonItemWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UI.BalloonItem);
            // The counts here (0 metamethods, 6 methods, 3 getters, 3 setters) match the
            // RegisterFunc calls below and must be kept in step with them.
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 3, 3);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnInit", _m_UnInit);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckAnswer", _m_CheckAnswer);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBalloonPos", _m_GetBalloonPos);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IfCanOprBalloon", _m_IfCanOprBalloon);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "KeyOprShootBalloon", _m_KeyOprShootBalloon);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsTvSelect", _g_get_IsTvSelect);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TvSkipY", _g_get_TvSkipY);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FishID", _g_get_FishID);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsTvSelect", _s_set_IsTvSelect);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TvSkipY", _s_set_TvSkipY);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FishID", _s_set_FishID);

            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Lua calls the class table with that table in slot 1, so a stack size of exactly 1 is the
        /// only accepted call shape; Item(x) leaves 2 values and ends in the invalid-arguments
        /// error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {

                    UI.BalloonItem gen_ret = new UI.BalloonItem();
                    translator.Push(L, gen_ret);

                    return 1;
                }

            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.BalloonItem constructor!");
        }

        /// <summary>
        /// Slot 2 is read as an integer and slot 3 as a Lua truth value, so Init receives them in
        /// that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 2);
                // Lua truth rules apply: only nil and false give false, so passing 0 or an empty
                // string as the third argument still gives true.
                bool gen_arg2 = LuaDLL.Lua.lua_toboolean(L, 3);

                gen_to_be_invoked.Init(gen_arg1, gen_arg2);



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_UnInit(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.UnInit();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_CheckAnswer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                int gen_arg1 = LuaDLL.Lua.xlua_tointeger(L, 2);

                gen_to_be_invoked.CheckAnswer(gen_arg1);



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// The returned Vector2 goes through the translator's Vector2-specific push, and the method
        /// returns 1 for that single value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_GetBalloonPos(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                UnityEngine.Vector2 gen_ret = gen_to_be_invoked.GetBalloonPos();
                translator.PushUnityEngineVector2(L, gen_ret);

                return 1;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_IfCanOprBalloon(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                // The Lua number arrives as a double and is narrowed to float; a value that is
                // neither a number nor a numeric string reads as 0.
                float gen_arg1 = (float)LuaDLL.Lua.lua_tonumber(L, 2);

                bool gen_ret = gen_to_be_invoked.IfCanOprBalloon(gen_arg1);
                // The bool result is pushed as a Lua boolean, so the callback returns 1.
                LuaDLL.Lua.lua_pushboolean(L, gen_ret);

                return 1;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes no arguments beyond the balloon in slot 1 and pushes nothing, so it returns 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_KeyOprShootBalloon(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.KeyOprShootBalloon();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }


        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_IsTvSelect(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.IsTvSelect);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_TvSkipY(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                // The float is widened to a double for Lua, so a stored 0.1f reads back in Lua as
                // about 0.100000001490116 rather than 0.1.
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.TvSkipY);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_FishID(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                // FishID is pushed as a Lua integer, and the single pushed value is why the method
                // returns 1.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.FishID);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_IsTvSelect(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                // Lua truth rules apply here too, so item.IsTvSelect = 0 sets true; only nil or
                // false clear the flag.
                gen_to_be_invoked.IsTvSelect = LuaDLL.Lua.lua_toboolean(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_TvSkipY(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                // The double from Lua is narrowed to float before storing, so precision beyond
                // float range is lost and a non-numeric value stores 0.
                gen_to_be_invoked.TvSkipY = (float)LuaDLL.Lua.lua_tonumber(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_FishID(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonItem gen_to_be_invoked = (UI.BalloonItem)translator.FastGetCSObj(L, 1);
                // Slot 2 carries the assigned value, as in item.FishID = 3; nothing is pushed, so
                // the setter returns 0.
                gen_to_be_invoked.FishID = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

    }
}
