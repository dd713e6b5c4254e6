/*
 * Exposes UI.AppearancePracticePanel to Lua through xLua. __Register fills the instance metatable
 * with six methods and a practiceId getter and setter, then builds the class table with
 * __CreateInstance as its constructor. Every callback follows the same path: find the
 * ObjectTranslator bound to the calling Lua state, read the panel from stack slot 1, convert the
 * remaining slots to C# arguments, call the panel, and push any result. Each callback returns how
 * many values it left on the Lua stack, and a C# exception is turned into a Lua error carrying the
 * exception text rather than leaving the callback.
 */
using System;
using XLua;


namespace XLua.CSObjectWrap
{
    public class UIAppearancePracticePanelWrap
    {
        public UIAppearancePracticePanelWrap()
        {
        }

        /// <summary>
        /// The counts given to BeginObjectRegister (0 metamethods, 6 methods, 1 getter, 1 setter)
        /// match the RegisterFunc calls that follow, so adding or removing a wrapped member means
        /// changing both places.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UI.AppearancePracticePanel);
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 1, 1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Show", _m_Show);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetAppearanceList", _m_ResetAppearanceList);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "practiceId", _g_get_practiceId);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "practiceId", _s_set_practiceId);

            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // The class table gets __CreateInstance as its constructor and declares no static
            // getters or setters, so nothing static on the panel is reachable from Lua through
            // this wrapper.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Runs when Lua calls the class table, which itself sits in slot 1, so a stack size of
        /// exactly 1 means the call had no arguments and maps to the parameterless constructor.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {

            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Any other count skips construction and falls through to the invalid-arguments
                // error below; for example Panel(x) leaves 2 values on the stack and fails.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {

                    UI.AppearancePracticePanel gen_ret = new UI.AppearancePracticePanel();
                    translator.Push(L, gen_ret);

                    return 1;
                }

            }
            catch (Exception gen_e)
            {
                // Appending the exception's ToString puts its type, message and stack trace into
                // the Lua error, so the Lua side can see where the C# call failed.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.AppearancePracticePanel constructor!");
        }

        /// <summary>
        /// Slot 1 must be the panel itself, so Lua has to use a colon call such as panel:Init(go);
        /// a dot call moves every argument down one slot and the casts no longer line up.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

                // The cast throws if slot 2 holds some other C# type, and the catch below reports
                // that as a Lua error.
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
        private static int _m_Show(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

                UI.UIData gen_arg1 = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // The Lua function in slot 3 is wrapped as a System.Action, and slots 2 and 3 must
                // follow Show's parameter order of data first, callback second.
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
        private static int _m_ResetAppearanceList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.ResetAppearanceList();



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
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.Destroy();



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
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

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
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);

                gen_to_be_invoked.RemoveNotify();



                return 0;
            }
            catch (Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }


        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_practiceId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);
                // Exactly one integer is pushed here, which is why the method returns 1 after the
                // try block.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.practiceId);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_practiceId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.AppearancePracticePanel gen_to_be_invoked = (UI.AppearancePracticePanel)translator.FastGetCSObj(L, 1);
                // Slot 2 holds the assigned value, as in panel.practiceId = 5; nothing is pushed
                // back, so the setter returns 0.
                gen_to_be_invoked.practiceId = LuaDLL.Lua.xlua_tointeger(L, 2);
            }
            catch (System.Exception gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }

    }
}
