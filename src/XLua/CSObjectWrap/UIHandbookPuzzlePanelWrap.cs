/*
 * Exposes UI.HandbookPuzzlePanel to Lua by registering nine instance methods and a no-argument
 * constructor with the xLua runtime. __Register runs first and binds each Lua-visible name to one
 * static callback here. When Lua calls a method, its callback finds the ObjectTranslator for the
 * state, reads the panel from stack slot 1 and the arguments from the slots after it, and then
 * calls the panel method. Any C# exception is raised in Lua as an error instead of crossing the
 * native boundary.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class UIHandbookPuzzlePanelWrap
    {
        public UIHandbookPuzzlePanelWrap()
        {
        }
        /// <summary>
        /// Registration must run between the Begin and End calls of each pair, because those calls
        /// open and close the Lua tables that the functions are written into.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type classType = typeof(UI.HandbookPuzzlePanel);
            // The counts state that 0 metamethods, 9 methods, 0 getters and 0 setters follow, so
            // the nine RegisterFunc calls below must stay in step with the 9.
            Utils.BeginObjectRegister(classType, L, translator, 0, 9, 0, 0, -1);
            // Index -3 points at the method table that BeginObjectRegister left on the stack, so
            // each name is stored there and not in the metatable or the accessor tables.
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "EnterAnimation", _m_EnterAnimation);
            Utils.RegisterFunc(L, -3, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, -3, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "Hide", _m_Hide);
            Utils.RegisterFunc(L, -3, "OnUpdate", _m_OnUpdate);
            Utils.RegisterFunc(L, -3, "PlayEnterAnimaiton", _m_PlayEnterAnimaiton);
            Utils.RegisterFunc(L, -3, "PlaySoundCb", _m_PlaySoundCb);
            Utils.EndObjectRegister(classType, L, translator, null, null, null, null, null);
            // __CreateInstance becomes the constructor that Lua reaches through the class table.
            Utils.BeginClassRegister(classType, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(classType, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    UI.HandbookPuzzlePanel gen_ret = new UI.HandbookPuzzlePanel();
                    // The new panel is pushed as userdata and 1 is returned, so the Lua caller
                    // gets exactly one result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch (System.Exception gen_e) {
                // The exception text is prefixed with "c# exception:" so Lua code can tell errors
                // thrown by the panel apart from its own.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UI.HandbookPuzzlePanel constructor!");
            
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject _go = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                gen_to_be_invoked.Init( _go );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_EnterAnimation(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                // A Lua function in slot 2 is turned into a System.Action, so EnterAnimation can
                // call back into Lua when it is done.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.EnterAnimation( _cb );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNotify(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.AddNotify(  );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotify(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.RemoveNotify(  );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Show(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                UI.UIData _data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                System.Action _cb = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.Show( _data, _cb );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Hide(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.Hide(  );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnUpdate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                float _dt = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.OnUpdate( _dt );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayEnterAnimaiton(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.PlayEnterAnimaiton(  );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlaySoundCb(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
    			UI.HandbookPuzzlePanel gen_to_be_invoked = (UI.HandbookPuzzlePanel)translator.FastGetCSObj(L, 1);
                string _id = LuaAPI.lua_tostring(L, 2);
                string _name = LuaAPI.lua_tostring(L, 3);
                // The AudioSource is read by type from slot 4, so a Lua value of any other type
                // will not be taken as an AudioSource.
                UnityEngine.AudioSource _souce = (UnityEngine.AudioSource)translator.GetObject(L, 4, typeof(UnityEngine.AudioSource));
                System.Action<float> _cb = translator.GetDelegate<System.Action<float>>(L, 5);
                
                gen_to_be_invoked.PlaySoundCb( _id, _name, _souce, _cb );
                
                return 0;
            }
            catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
	}
}
