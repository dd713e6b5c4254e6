/*
 * Exposes UI.RegisterAccountPanel to Lua through xLua. It registers ten instance methods and a
 * constructor that takes no arguments. The methods cover setup (Init, Show), notification hookup
 * (AddNotify, RemoveNotify), the per-frame OnUpdate, two success handlers and three button
 * handlers. Every callback follows one pattern: find the translator for the Lua state, fetch the
 * panel from stack index 1, convert any further arguments, call the member and return no values.
 * Each callback converts a thrown C# exception into a Lua error, so script code sees failures as
 * ordinary Lua errors.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    /// <summary>
    /// Stateless wrapper; the only instance member is an empty constructor, and all the work
    /// happens in the static callbacks.
    /// </summary>
    public class UIRegisterAccountPanelWrap
    {
        public UIRegisterAccountPanelWrap()
        {
        }

        public static void __Register(System.IntPtr L)
        {
            // The translator found for L is the one that later converts arguments and pushes
            // objects for this state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UI.RegisterAccountPanel);
            // The 10 sizes the method table and matches the ten RegisterFunc calls below; keep the
            // two in step when adding or removing a method. The zeros mean no metamethods, getters
            // or setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 10, 0, 0, -1);
            // Index -3 is the method table that BeginObjectRegister pushed beneath the getter and
            // setter tables, so each name becomes callable as panel:Name(...).
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, -3, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, -3, "OnUpdate", _m_OnUpdate);
            Utils.RegisterFunc(L, -3, "OnLoginSuccess", _m_OnLoginSuccess);
            Utils.RegisterFunc(L, -3, "OnBindingSuccess", _m_OnBindingSuccess);
            Utils.RegisterFunc(L, -3, "OnClickLoginBtn", _m_OnClickLoginBtn);
            Utils.RegisterFunc(L, -3, "OnClickSignUpBtn", _m_OnClickSignUpBtn);
            Utils.RegisterFunc(L, -3, "OnClickCloseBtn", _m_OnClickCloseBtn);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Installs __CreateInstance as the function that runs when Lua calls the class table.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The class table is always the first value on the stack, so a size of exactly 1
                // means the call had no arguments. UI.RegisterAccountPanel() constructs a panel,
                // while UI.RegisterAccountPanel(x) skips this block and reaches the
                // invalid-arguments error.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.RegisterAccountPanel __cl_gen_ret = new UI.RegisterAccountPanel();
                    // Push wraps the new panel for Lua; returning 1 reports that one value was
                    // pushed.
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
            }
            catch (System.Exception __gen_e)
            {
                // luaL_error raises a Lua error carrying the exception's full text, so the
                // exception does not unwind through native Lua code.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.RegisterAccountPanel constructor!");
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If index 1 is not a RegisterAccountPanel the cast throws, and if it is empty the
                // call throws on null. The catch reports either case as a Lua error.
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // Argument 2 is converted to a GameObject before Init receives it.
                UnityEngine.GameObject gameObject = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                obj.Init(gameObject);
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Show(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // The Lua value at index 3 is wrapped as a System.Action, so the panel can invoke
                // Lua code later from C#.
                System.Action showFinishCallback = translator.GetDelegate<System.Action>(L, 3);
                obj.Show(data, showFinishCallback);
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddNotify(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // Only self is read here; any extra arguments passed from Lua are ignored.
                obj.AddNotify();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveNotify(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                obj.RemoveNotify();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnUpdate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // lua_tonumber yields 0 for a non-numeric value, so calling panel:OnUpdate() with
                // no argument passes 0. The result is narrowed from double to float, so 0.0333333
                // becomes about 0.033333.
                float deltaTime = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                obj.OnUpdate(deltaTime);
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnLoginSuccess(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // Takes no arguments beyond self, so script code can call it directly without
                // passing any payload.
                obj.OnLoginSuccess();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnBindingSuccess(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // As with OnLoginSuccess, nothing past index 1 is read.
                obj.OnBindingSuccess();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnClickLoginBtn(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // The click handlers are exposed as plain methods, so Lua can trigger the same
                // path a button press would, by calling panel:OnClickLoginBtn().
                obj.OnClickLoginBtn();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnClickSignUpBtn(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // Like the other click handlers, it reads only self and returns nothing to Lua.
                obj.OnClickSignUpBtn();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnClickCloseBtn(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RegisterAccountPanel obj = (UI.RegisterAccountPanel)translator.FastGetCSObj(L, 1);
                // Any exception raised while the panel handles the close is caught below and
                // reported to Lua with the "c# exception:" prefix.
                obj.OnClickCloseBtn();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
    }
}
