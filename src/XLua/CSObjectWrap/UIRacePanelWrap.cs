/*
 * Exposes UI.RacePanel to Lua through xLua. __Register fills the instance method table and the
 * class table once per Lua state. Each private static callback then reads its arguments from the
 * Lua stack, calls the matching RacePanel member and tells Lua how many results it pushed. Lua
 * calls these methods with colon syntax, so the panel instance sits at stack index 1 and real
 * arguments start at index 2. Each callback catches any C# exception and turns it into a Lua error
 * instead of letting it cross the native boundary.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    /// <summary>
    /// Holds no state; everything it does goes through static callbacks bound to a Lua state.
    /// </summary>
    public class UIRacePanelWrap
    {
        public UIRacePanelWrap()
        {
        }

        public static void __Register(System.IntPtr L)
        {
            // Find(L) returns the translator tied to this Lua state, and the same translator is
            // used for every Begin/End registration call below.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UI.RacePanel);
            // The 8 here is the size of the method table and matches the eight RegisterFunc calls
            // that follow, so adding or removing a method means changing this count too. The zero
            // counts mean no metamethods, property getters or setters are registered.
            Utils.BeginObjectRegister(type, L, translator, 0, 8, 0, 0, -1);
            // Index -3 is the method table that BeginObjectRegister left on the stack beneath the
            // getter and setter tables; each name becomes callable as panel:Name(...) in Lua.
            Utils.RegisterFunc(L, -3, "OnUpdate", _m_OnUpdate);
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "PointerDown", _m_PointerDown);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, -3, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, -3, "PlayBtnAudio", _m_PlayBtnAudio);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            // The null arguments leave the optional indexer and base-type hooks unset.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Installs __CreateInstance as the function run when Lua calls the class table itself,
            // for example UI.RacePanel().
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class passes the class table as the first argument, so a stack size
                // of exactly 1 means no constructor arguments. Any other count skips this block
                // and reaches the invalid-arguments error at the end.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.RacePanel __cl_gen_ret = new UI.RacePanel();
                    // Push hands the new panel to Lua as a wrapped object; returning 1 tells Lua
                    // that one value is left on the stack.
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
            }
            catch (System.Exception __gen_e)
            {
                // luaL_error raises a Lua error whose message holds the full exception text, so
                // script-side pcall can catch it.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.RacePanel constructor!");
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnUpdate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If index 1 holds a different type, the cast throws. If it holds nothing usable,
                // the call below throws on null. Either way the catch reports a Lua error.
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                // lua_tonumber gives 0 for a value that is neither a number nor a numeric string,
                // so a missing deltaTime becomes 0. The double is narrowed to float, so 0.0166666
                // arrives as about 0.016667.
                float deltaTime = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                obj.OnUpdate(deltaTime);
                // Returning 0 tells Lua this method leaves no results.
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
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
        private static int _m_PointerDown(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                // The event argument is converted to BaseEventData, so any subclass passed from
                // Lua is accepted as its base type.
                UnityEngine.EventSystems.BaseEventData eventData = (UnityEngine.EventSystems.BaseEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
                obj.PointerDown(eventData);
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
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // The Lua value at index 3 is wrapped as a System.Action, so the panel can call
                // back into Lua code from C#.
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
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                // Only the self argument is read; any extra Lua arguments are ignored.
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
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                obj.RemoveNotify();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayBtnAudio(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                obj.PlayBtnAudio();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RacePanel obj = (UI.RacePanel)translator.FastGetCSObj(L, 1);
                // Destroy runs on the C# panel; the Lua-side wrapper object stays in the script's
                // hands afterwards.
                obj.Destroy();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
    }
}
