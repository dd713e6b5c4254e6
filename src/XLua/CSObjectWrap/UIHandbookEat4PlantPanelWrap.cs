/*
 * Exposes UI.HandbookEat4PlantPanel to Lua scripts. __Register fills a method table for panel
 * instances and a class table whose call runs __CreateInstance. Each callback takes the panel from
 * stack slot 1 and converts the remaining slots to C# arguments. It then forwards the call and
 * returns how many results it pushed back for Lua. A C# exception is caught in every callback and
 * turned into a Lua error carrying the exception text, so it never escapes into native Lua code.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using UI;
    public class UIHandbookEat4PlantPanelWrap
    {
        public UIHandbookEat4PlantPanelWrap()
        {
        }
        /// <summary>
        /// Find(L) looks up the translator for this Lua state, so the state's translator must
        /// already be in the pool. Object registration runs before class registration, and each
        /// Begin call must be paired with its End call.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type panelType = typeof(UI.HandbookEat4PlantPanel);
            // The 6 is the method count and equals the six RegisterFunc calls below; change both
            // together when exposing another method.
            Utils.BeginObjectRegister(panelType, L, translator, 0, 6, 0, 0, -1);
            // -3 addresses the method table that BeginObjectRegister left on the stack. The string
            // is the name Lua calls, independent of the C# method name.
            Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
            Utils.RegisterFunc(L, -3, "EnterAnimation", (XLua.LuaDLL.lua_CSFunction)_m_EnterAnimation);
            Utils.RegisterFunc(L, -3, "OnUpdate", (XLua.LuaDLL.lua_CSFunction)_m_OnUpdate);
            Utils.RegisterFunc(L, -3, "Show", (XLua.LuaDLL.lua_CSFunction)_m_Show);
            Utils.RegisterFunc(L, -3, "Destroy", (XLua.LuaDLL.lua_CSFunction)_m_Destroy);
            Utils.RegisterFunc(L, -3, "GetCurRightAnswerTrans", (XLua.LuaDLL.lua_CSFunction)_m_GetCurRightAnswerTrans);
            Utils.EndObjectRegister(panelType, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(panelType, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(panelType, L, translator);
        }

        /// <summary>
        /// The attribute lets this static method be handed to native Lua as a callback in AOT
        /// builds such as IL2CPP.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call with no constructor arguments leaves exactly one value on the stack. Any
                // extra argument raises the count, skips this branch and ends in the
                // invalid-arguments error below.
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.HandbookEat4PlantPanel panel = new UI.HandbookEat4PlantPanel();
                    translator.Push(L, panel);
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                // luaL_error raises the Lua error and does not come back normally; the return only
                // satisfies the int signature.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.HandbookEat4PlantPanel constructor!");
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is self from a colon call such as panel:Init(go). FastGetCSObj does no
                // type check, so a wrong self throws at the cast or the call, and the catch
                // reports it.
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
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
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
                // The Lua function in slot 2 is wrapped as an Action that the panel can invoke
                // later from C#.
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
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
                // lua_tonumber returns a double, 0 for a value that is neither a number nor a
                // numeric string, and it is narrowed to float. For example, 0.016 passed from Lua
                // arrives as 0.016f.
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
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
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
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
                panel.Destroy(  );
                return 0;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_GetCurRightAnswerTrans(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookEat4PlantPanel panel = (UI.HandbookEat4PlantPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.Transform answerTrans;
                // Lua has no out parameters, so both results go back as return values: first the
                // boolean, then the Transform. The return count of 2 must match those two pushes,
                // and Lua reads them as local ok, trans = panel:GetCurRightAnswerTrans().
                bool found = panel.GetCurRightAnswerTrans( out answerTrans );
                XLua.LuaDLL.Lua.lua_pushboolean(L, found);
                translator.Push(L, answerTrans);
                return 2;
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            
        }
        
        
    }
}
