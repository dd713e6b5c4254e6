/*
 * Exposes UI.RaceResultPanel to Lua through xLua with three instance methods and a two-argument
 * constructor. The constructor needs a GameObject and an existing UI.RacePanel, so a result panel
 * is always built on top of a race panel that Lua already holds. Each method callback takes the
 * panel from stack index 1, invokes the member with no arguments and returns no values. Each
 * callback turns a C# exception into a Lua error.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class UIRaceResultPanelWrap
    {
        public UIRaceResultPanelWrap()
        {
        }

        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UI.RaceResultPanel);
            // The 3 sizes the method table and matches the three RegisterFunc calls below, so
            // change both together.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "Hide", _m_Hide);
            Utils.RegisterFunc(L, -3, "TvQuitRace", _m_TvQuitRace);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Installs __CreateInstance as the function run when Lua calls the class table.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack size of 3 is the class table plus two arguments. Assignable checks both
                // types before any conversion, so UI.RaceResultPanel(go, racePanel) succeeds,
                // while the same call with the two arguments swapped fails the checks and falls
                // through to the invalid-arguments error.
                if (LuaDLL.Lua.lua_gettop(L) == 3 && translator.Assignable<UnityEngine.GameObject>(L, 2) && translator.Assignable<UI.RacePanel>(L, 3))
                {
                    UnityEngine.GameObject gameObject;
                    UI.RacePanel panel;
                    gameObject = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    panel = (UI.RacePanel)translator.GetObject(L, 3, typeof(UI.RacePanel));
                    UI.RaceResultPanel __cl_gen_ret = new UI.RaceResultPanel(gameObject, panel);
                    // Returning 1 reports the pushed panel as the single result.
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
            }
            catch (System.Exception __gen_e)
            {
                // Exceptions thrown by the conversions or by the RaceResultPanel constructor end
                // up here as a Lua error with the exception text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached whenever the count or type check fails; this method checks no other argument
            // pattern.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.RaceResultPanel constructor!");
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Show(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The self argument must be a RaceResultPanel. If it is not, the cast or the null
                // call throws and becomes a Lua error.
                UI.RaceResultPanel obj = (UI.RaceResultPanel)translator.FastGetCSObj(L, 1);
                obj.Show();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Hide(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RaceResultPanel obj = (UI.RaceResultPanel)translator.FastGetCSObj(L, 1);
                obj.Hide();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_TvQuitRace(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.RaceResultPanel obj = (UI.RaceResultPanel)translator.FastGetCSObj(L, 1);
                // No arguments beyond self are read, so extra Lua arguments are ignored.
                obj.TvQuitRace();
                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
    }
}
