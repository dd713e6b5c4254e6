/*
 * Binds UI.HandbookEatPanel into Lua through the same pattern as the other panel wrappers.
 * Registration builds a per-instance method table and a callable class table. Every static
 * callback then acts as a thin bridge between the Lua stack and one panel method: self in slot 1,
 * arguments after it, and the result count as the return value. Errors thrown on the C# side are
 * converted into Lua errors by a try/catch in each callback.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using UI;
    public class UIHandbookEatPanelWrap
    {
        public UIHandbookEatPanelWrap()
        {
        }
        /// <summary>
        /// Call once per Lua state before scripts use the type. The translator found for L is what
        /// later maps Lua userdata back to panel objects.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type panelType = typeof(UI.HandbookEatPanel);
            // The sixth argument, 6, equals the number of RegisterFunc calls that follow and has
            // to move with them. The order of those calls does not change which name maps to which
            // callback.
            Utils.BeginObjectRegister(panelType, L, translator, 0, 6, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
            Utils.RegisterFunc(L, -3, "Destroy", (XLua.LuaDLL.lua_CSFunction)_m_Destroy);
            Utils.RegisterFunc(L, -3, "EnterAnimation", (XLua.LuaDLL.lua_CSFunction)_m_EnterAnimation);
            Utils.RegisterFunc(L, -3, "OnUpdate", (XLua.LuaDLL.lua_CSFunction)_m_OnUpdate);
            Utils.RegisterFunc(L, -3, "Show", (XLua.LuaDLL.lua_CSFunction)_m_Show);
            Utils.RegisterFunc(L, -3, "GetCurRightAnswerTrans", (XLua.LuaDLL.lua_CSFunction)_m_GetCurRightAnswerTrans);
            Utils.EndObjectRegister(panelType, L, translator, null, null, null, null, null);

            // Supplying __CreateInstance here is what makes the class table callable from Lua to
            // build a new panel.
            Utils.BeginClassRegister(panelType, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(panelType, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a bare constructor call, which leaves one value on the stack, creates a
                // panel. Passing any argument falls through to the error at the end.
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.HandbookEatPanel panel = new UI.HandbookEatPanel();
                    translator.Push(L, panel);
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count is not 1, since the success path returns early
            // and the catch returns its own error.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.HandbookEatPanel constructor!");
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Self comes from slot 1 unchecked; a missing or foreign self throws, and the
                // catch turns that into a Lua error.
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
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
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
                // The panel needs only self here, so any arguments after slot 1 are ignored.
                panel.Destroy(  );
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
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
                // Slot 2 must hold something GetDelegate can turn into an Action, normally a Lua
                // function.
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
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
                // The Lua number in slot 2 is read as a double and cast to float, so a value of
                // 0.5 reaches OnUpdate as 0.5f.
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
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // Show reads its data object from slot 2 and its callback from slot 3, matching a
                // Lua call of the form panel:Show(data, fn).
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
        private static int _m_GetCurRightAnswerTrans(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookEatPanel panel = (UI.HandbookEatPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.Transform answerTrans;
                // The out Transform becomes a second Lua return value after the found flag. The
                // count of 2 has to stay equal to the two pushes.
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
