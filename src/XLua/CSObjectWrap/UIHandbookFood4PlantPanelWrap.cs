/*
 * Makes UI.HandbookFood4PlantPanel usable from Lua. __Register gives instances six callable
 * methods and lets the class table act as a no-argument constructor. Each callback reads the panel
 * from stack slot 1 and converts any further slots into C# arguments. It then calls the matching
 * panel method and returns the number of values pushed for Lua, which is 0 for all six methods.
 * Exceptions are caught per callback and rethrown into Lua as errors with the exception text.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using UI;
    public class UIHandbookFood4PlantPanelWrap
    {
        public UIHandbookFood4PlantPanelWrap()
        {
        }
        /// <summary>
        /// Begin and End registration calls must be paired, and the object part comes before the
        /// class part.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type panelType = typeof(UI.HandbookFood4PlantPanel);
            // The count 6 must match the RegisterFunc calls that follow; it goes up together with
            // any new method.
            Utils.BeginObjectRegister(panelType, L, translator, 0, 6, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
            Utils.RegisterFunc(L, -3, "EnterAnimation", (XLua.LuaDLL.lua_CSFunction)_m_EnterAnimation);
            Utils.RegisterFunc(L, -3, "OnUpdate", (XLua.LuaDLL.lua_CSFunction)_m_OnUpdate);
            Utils.RegisterFunc(L, -3, "Destroy", (XLua.LuaDLL.lua_CSFunction)_m_Destroy);
            Utils.RegisterFunc(L, -3, "Show", (XLua.LuaDLL.lua_CSFunction)_m_Show);
            // Lua calls this entry by the exact registered string PlayEnterAnimaiton, so scripts
            // must use that spelling.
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
                // One stack value means the constructor was called without arguments. Any other
                // count skips creation and produces the invalid-arguments error.
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    UI.HandbookFood4PlantPanel panel = new UI.HandbookFood4PlantPanel();
                    // The new panel is pushed as Lua userdata, and returning 1 reports that single
                    // result.
                    translator.Push(L, panel);
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // luaL_error raises the error inside Lua and does not return normally; the return
            // keeps the compiler satisfied.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UI.HandbookFood4PlantPanel constructor!");
            
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to a GameObject before it is passed to Init.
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
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                // The Action built from slot 2 lets the panel call back into Lua later.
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
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                // A non-numeric value in slot 2 reads as 0, so OnUpdate then receives 0f rather
                // than an error.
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
        private static int _m_Destroy(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                panel.Destroy(  );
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
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // Slot 2 carries the UIData and slot 3 the callback; both are converted before
                // Show runs.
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
        private static int _m_PlayEnterAnimaiton(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UI.HandbookFood4PlantPanel panel = (UI.HandbookFood4PlantPanel)translator.FastGetCSObj(L, 1);
                // Takes no arguments besides self and pushes nothing, hence the return of 0.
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
