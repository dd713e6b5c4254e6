/*
 * Registers UI.HandbookFoodPanel with XLua so Lua scripts can create a panel and call its six
 * methods. The register step builds the instance method table first and the callable class table
 * second. Each callback pulls self from slot 1 and converts the arguments that follow. It then
 * forwards the call to the panel and returns how many values it left on the stack for Lua. Every
 * callback catches C# exceptions and reports them through luaL_error, so failures surface as
 * ordinary Lua errors.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using UI;
    public class UIHandbookFoodPanelWrap
    {
        public UIHandbookFoodPanelWrap()
        {
        }
        /// <summary>
        /// The translator pooled for L must exist before this runs, because every later lookup and
        /// push goes through it.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type panelType = typeof(UI.HandbookFoodPanel);
            // The 6 counts the instance methods registered below and must match them exactly.
            Utils.BeginObjectRegister(panelType, L, translator, 0, 6, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
            Utils.RegisterFunc(L, -3, "EnterAnimation", (XLua.LuaDLL.lua_CSFunction)_m_EnterAnimation);
            Utils.RegisterFunc(L, -3, "OnUpdate", (XLua.LuaDLL.lua_CSFunction)_m_OnUpdate);
            Utils.RegisterFunc(L, -3, "Show", (XLua.LuaDLL.lua_CSFunction)_m_Show);
            Utils.RegisterFunc(L, -3, "Destroy", (XLua.LuaDLL.lua_CSFunction)_m_Destroy);
            // The registered name keeps the spelling PlayEnterAnimaiton, and Lua scripts must call
            // it by that name.
            Utils.RegisterFunc(L, -3, "PlayEnterAnimaiton", (XLua.LuaDLL.lua_CSFunction)_m_PlayEnterAnimaiton);
            Utils.EndObjectRegister(panelType, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(panelType, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(panelType, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class with no arguments leaves one stack value; any extra argument
                // leads to the invalid-arguments error instead of a new panel.
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.HandbookFoodPanel panel = new UI.HandbookFoodPanel();
                    translator.Push(L, panel);
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the count check fails, because both the success path and the catch
            // return earlier.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.HandbookFoodPanel constructor!");
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the instance from a colon call, fetched without a type check. A bad
                // self fails at the cast or call and is reported by the catch.
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject root = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                panel.Init( root );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_EnterAnimation(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                // The Lua callback in slot 2 becomes a System.Action for EnterAnimation.
                System.Action callback = (System.Action)translator.GetDelegate<System.Action>(L, 2);
                panel.EnterAnimation( callback );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnUpdate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                // The number in slot 2 arrives as a double and is narrowed to float; passing 0.033
                // gives 0.033f.
                float deltaTime = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);
                panel.OnUpdate( deltaTime );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Show(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // Show takes the UIData from slot 2 and the callback from slot 3, so a Lua caller
                // passes them in that order.
                System.Action callback = (System.Action)translator.GetDelegate<System.Action>(L, 3);
                panel.Show( data, callback );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                panel.Destroy(  );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayEnterAnimaiton(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFoodPanel panel = (UI.HandbookFoodPanel)translator.FastGetCSObj(L, 1);
                // The panel receives no arguments here, and the return of 0 means Lua gets no
                // results.
                panel.PlayEnterAnimaiton(  );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        
        
    }
}
