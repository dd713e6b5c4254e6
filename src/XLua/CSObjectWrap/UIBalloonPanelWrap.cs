/*
 * Exposes UI.BalloonPanel to Lua through xLua. __Register puts seven methods and no fields on the
 * instance metatable and gives the class table a constructor that takes no arguments. Each
 * callback finds the translator for the calling Lua state, takes the panel from slot 1, converts
 * any later slots to C# arguments, calls the panel, and returns 0 because no method here hands a
 * value back to Lua. A C# exception becomes a Lua error carrying the exception text.
 */
using System;
using XLua;


namespace XLua.CSObjectWrap
{
    public class UIBalloonPanelWrap
    {
        public UIBalloonPanelWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UI.BalloonPanel);
            // The counts here (0 metamethods, 7 methods, 0 getters, 0 setters) match the
            // RegisterFunc calls below, so a wrapped field or method added later needs both the
            // registration and the count changed.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 0, 0);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Show", _m_Show);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Hide", _m_Hide);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnUpdate", _m_OnUpdate);

            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Lua calls the class table with that table in slot 1, so a stack size of exactly 1 means
        /// no arguments; any other count falls through to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {

                    UI.BalloonPanel gen_ret = new UI.BalloonPanel();
                    translator.Push(L, gen_ret);

                    return 1;
                }

            }
            catch (Exception gen_e)
            {
                // The exception's ToString, including its type, message and stack trace, is added
                // to the Lua error text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.BalloonPanel constructor!");
        }

        /// <summary>
        /// Slot 1 must hold the panel, so Lua has to call panel:Init(go) with a colon; slot 2 must
        /// hold a GameObject, or the cast throws and becomes a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                UnityEngine.GameObject gen_arg1 = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

                gen_to_be_invoked.Init(gen_arg1);



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Destroy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.Destroy();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Show(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                UI.UIData gen_arg1 = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // The Lua function in slot 3 is turned into a System.Action, and slots 2 and 3
                // follow Show's order of data first, callback second.
                System.Action gen_arg2 = translator.GetDelegate<System.Action>(L, 3);

                gen_to_be_invoked.Show(gen_arg1, gen_arg2);



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Hide(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.Hide();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_AddNotify(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.AddNotify();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_RemoveNotify(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.RemoveNotify();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// The single number argument is read from slot 2 and passed on as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnUpdate(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.BalloonPanel gen_to_be_invoked = (UI.BalloonPanel)translator.FastGetCSObj(L, 1);

                // Lua passes a double, which is narrowed to float; a non-numeric argument reads as
                // 0, so OnUpdate then gets 0.
                float gen_arg1 = (float)LuaDLL.Lua.lua_tonumber(L, 2);

                gen_to_be_invoked.OnUpdate(gen_arg1);



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }


    }
}
