/*
 * Exposes UI.LoginPanel to Lua through xLua. __Register fills the type's method, getter and setter
 * tables with the static callbacks below, and installs __CreateInstance as the constructor. Each
 * callback follows the same path: it finds the ObjectTranslator for the Lua state, reads the panel
 * from stack slot 1, converts any further slots to C# values, then calls or reads or writes the
 * member and pushes any result. The wrapper keeps no state of its own, and every callback looks up
 * the translator again. Each callback catches C# exceptions and turns them into Lua errors, so
 * failures surface in the calling Lua script rather than crossing the native boundary.
 */
using System;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// __Register must run for a Lua state before Lua code there can use the UI.LoginPanel members
    /// listed below.
    /// </summary>
    public class UILoginPanelWrap
    {
        /// <summary>
        /// These are negative Lua stack indices counted from the top. RegisterFunc uses them to
        /// choose which of the three tables opened by BeginObjectRegister receives a function, and
        /// the setter table is topmost at -1.
        /// </summary>
        private const int MethodIndex = -3;
        private const int GetterIndex = -2;
        private const int SetterIndex = -1;

        /// <summary>
        /// The RegisterFunc calls must stay between BeginObjectRegister and EndObjectRegister,
        /// because the tables addressed by the three index constants sit on the stack only during
        /// that span.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UI.LoginPanel);
            // The counts 8, 11 and 11 match the method, getter and setter registrations below.
            // Adding or removing a member means changing both the RegisterFunc call and its count.
            Utils.BeginObjectRegister(type, L, translator, 0, 8, 11, 11, -1);

            // These names are the keys Lua scripts use, as in panel:Init(go), and each maps to one
            // static callback.
            Utils.RegisterFunc(L, MethodIndex, "Init", _m_Init);
            Utils.RegisterFunc(L, MethodIndex, "Show", _m_Show);
            Utils.RegisterFunc(L, MethodIndex, "OnUpdate", _m_OnUpdate);
            Utils.RegisterFunc(L, MethodIndex, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, MethodIndex, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, MethodIndex, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, MethodIndex, "RemoveLogin", _m_RemoveLogin);
            Utils.RegisterFunc(L, MethodIndex, "ConnectVerWebServer", _m_ConnectVerWebServer);

            // Each field is registered under the same key in both the getter and setter tables. A
            // Lua read such as panel.m_quitBtn goes to a _g_ callback, and an assignment goes to
            // the matching _s_ callback.
            Utils.RegisterFunc(L, GetterIndex, "m_loginPanel", _g_get_m_loginPanel);
            Utils.RegisterFunc(L, GetterIndex, "m_beginBtn", _g_get_m_beginBtn);
            Utils.RegisterFunc(L, GetterIndex, "m_registeBtn", _g_get_m_registeBtn);
            Utils.RegisterFunc(L, GetterIndex, "m_quitBtn", _g_get_m_quitBtn);
            Utils.RegisterFunc(L, GetterIndex, "m_LoginEffect", _g_get_m_LoginEffect);
            Utils.RegisterFunc(L, GetterIndex, "m_logoEn", _g_get_m_logoEn);
            Utils.RegisterFunc(L, GetterIndex, "m_logoCn", _g_get_m_logoCn);
            Utils.RegisterFunc(L, GetterIndex, "m_versionText", _g_get_m_versionText);
            Utils.RegisterFunc(L, GetterIndex, "m_dropDown", _g_get_m_dropDown);
            Utils.RegisterFunc(L, GetterIndex, "m_beginBtn1", _g_get_m_beginBtn1);
            Utils.RegisterFunc(L, GetterIndex, "m_registeBtn1", _g_get_m_registeBtn1);

            Utils.RegisterFunc(L, SetterIndex, "m_loginPanel", _s_set_m_loginPanel);
            Utils.RegisterFunc(L, SetterIndex, "m_beginBtn", _s_set_m_beginBtn);
            Utils.RegisterFunc(L, SetterIndex, "m_registeBtn", _s_set_m_registeBtn);
            Utils.RegisterFunc(L, SetterIndex, "m_quitBtn", _s_set_m_quitBtn);
            Utils.RegisterFunc(L, SetterIndex, "m_LoginEffect", _s_set_m_LoginEffect);
            Utils.RegisterFunc(L, SetterIndex, "m_logoEn", _s_set_m_logoEn);
            Utils.RegisterFunc(L, SetterIndex, "m_logoCn", _s_set_m_logoCn);
            Utils.RegisterFunc(L, SetterIndex, "m_versionText", _s_set_m_versionText);
            Utils.RegisterFunc(L, SetterIndex, "m_dropDown", _s_set_m_dropDown);
            Utils.RegisterFunc(L, SetterIndex, "m_beginBtn1", _s_set_m_beginBtn1);
            Utils.RegisterFunc(L, SetterIndex, "m_registeBtn1", _s_set_m_registeBtn1);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The two zero counts mean no static getters or setters are exposed. __CreateInstance
            // is the creator invoked when Lua calls the class.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only the parameterless constructor is supported. The single stack value is the
                // class table passed to the call, so a call with any extra argument skips this
                // branch and reaches the invalid-arguments error.
                if (Lua.lua_gettop(L) == 1)
                {
                    UI.LoginPanel result = new UI.LoginPanel();
                    translator.Push(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Exception.ToString includes the message and stack trace, and the whole text
                // becomes the Lua error message.
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count does not match, not when construction throws.
            return Lua.luaL_error(L, "invalid arguments to UI.LoginPanel constructor!");
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is self because colon syntax passes the panel first. A missing or wrong
                // self ends in a failed cast or a null dereference, which the catch reports as a
                // Lua error.
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // No argument count or type check happens before this conversion. Slot 2 is
                // requested directly as a GameObject.
                UnityEngine.GameObject item = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                panel.Init(item);
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_Show(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                UI.UIData uiData = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                Action callback = translator.GetDelegate<Action>(L, 3);
                panel.Show(uiData, callback);
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_OnUpdate(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // The Lua number is narrowed from double to float, so 0.016 arrives as roughly
                // 0.016f. Under the Lua C API, a value that is neither a number nor a numeric
                // string reads as 0, so a bad argument calls OnUpdate(0) instead of raising an
                // error.
                float delta = (float)Lua.lua_tonumber(L, 2);
                panel.OnUpdate(delta);
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_AddNotify(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                panel.AddNotify();
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_RemoveNotify(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                panel.RemoveNotify();
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_Destroy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                panel.Destroy();
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_RemoveLogin(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                panel.RemoveLogin();
                return 0;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _m_ConnectVerWebServer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Slot 2 becomes an Action delegate in the same way as Show's callback argument.
                Action callback = translator.GetDelegate<Action>(L, 2);
                System.Collections.IEnumerator routine = panel.ConnectVerWebServer(callback);
                // PushAny chooses how to push from the value's runtime type, which suits an
                // IEnumerator whose concrete type is not known here.
                translator.PushAny(L, routine);
                return 1;
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_loginPanel(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_loginPanel);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_beginBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_beginBtn);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_registeBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_registeBtn);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_quitBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_quitBtn);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_LoginEffect(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_LoginEffect);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_logoEn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_logoEn);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_logoCn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_logoCn);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_versionText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_versionText);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_dropDown(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_dropDown);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_beginBtn1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_beginBtn1);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _g_get_m_registeBtn1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.m_registeBtn1);
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_loginPanel(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // If the translator yields an object of another type, the explicit cast throws
                // before assignment. The field keeps its old value, and the catch reports a Lua
                // error.
                panel.m_loginPanel = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_beginBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Same setter pattern: slot 2 is converted to a Button, and a failed cast leaves
                // m_beginBtn unchanged.
                panel.m_beginBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_registeBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Button for m_registeBtn.
                panel.m_registeBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_quitBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Button for m_quitBtn.
                panel.m_quitBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_LoginEffect(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a GameObject for m_LoginEffect.
                panel.m_LoginEffect = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_logoEn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a GameObject for m_logoEn.
                panel.m_logoEn = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_logoCn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a GameObject for m_logoCn.
                panel.m_logoCn = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_versionText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Text component for m_versionText.
                panel.m_versionText = (UnityEngine.UI.Text)translator.GetObject(L, 2, typeof(UnityEngine.UI.Text));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_dropDown(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Dropdown for m_dropDown. This is the only field of that
                // type in the wrapper.
                panel.m_dropDown = (UnityEngine.UI.Dropdown)translator.GetObject(L, 2, typeof(UnityEngine.UI.Dropdown));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_beginBtn1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Button for m_beginBtn1, without touching m_beginBtn.
                panel.m_beginBtn1 = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        private static int _s_set_m_registeBtn1(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.LoginPanel panel = (UI.LoginPanel)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a Button for m_registeBtn1, without touching m_registeBtn.
                panel.m_registeBtn1 = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
