/*
 * Exposes PracticeInterludePanel to Lua: instance methods Init and Show on the object
 * registration, and a constructor plus the static PlayInterlude on the class registration.
 * Instance callbacks take the panel from slot 1 and their arguments from the slots after it. The
 * static callback has no instance slot, so its arguments start at slot 1. Lua functions passed as
 * callbacks are converted to System.Action with GetDelegate.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class PracticeInterludePanelWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(PracticeInterludePanel);
			// No metamethods, two instance methods (Init and Show), and no getters or setters.
			Utils.BeginObjectRegister(type, L, translator, 0, 2, 0, 0);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Show", _m_Show);
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // 2 is one more than the single static function registered below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PlayInterlude", _m_PlayInterlude_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Exactly one stack slot is accepted; a constructor call with arguments reaches
                // the "invalid arguments" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    PracticeInterludePanel gen_ret = new PracticeInterludePanel();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PracticeInterludePanel constructor!");
            
        }
        
		
        
		
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Slot 1 is the panel the method was called on. For a Lua call panel:Init(parent),
			    // the parent arrives in slot 2.
			    PracticeInterludePanel gen_to_be_invoked = (PracticeInterludePanel)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                gen_to_be_invoked.Init( _parent );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Show(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    PracticeInterludePanel gen_to_be_invoked = (PracticeInterludePanel)translator.FastGetCSObj(L, 1);
            
            
                UI.UIData _data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                // Show reads slot 2 as the UI data and slot 3 as the completion callback without
                // checking how many arguments were passed.
                System.Action _OnDone = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.Show( _data, _OnDone );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PlayInterlude_xlua_st_(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
            
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            // PlayInterlude's forms differ only in length. A two-slot call needs a real boolean in
            // slot 2, so (onShow, nil) matches none of the three tests and raises the "invalid
            // arguments" error.
            if(gen_param_count == 2 && (translator.Assignable<System.Action>(L, 1)) && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN)
            {
                System.Action _OnShow = translator.GetDelegate<System.Action>(L, 1);
                bool _debug = LuaAPI.lua_toboolean(L, 2);
                
                    PracticeInterludePanel.PlayInterlude( _OnShow, _debug );
                    
                
                
                
                return 0;
            }
            // With one slot, the Lua function in slot 1 is converted to System.Action and passed
            // as the only argument.
            if(gen_param_count == 1 && (translator.Assignable<System.Action>(L, 1)))
            {
                System.Action _OnShow = translator.GetDelegate<System.Action>(L, 1);
                
                    PracticeInterludePanel.PlayInterlude( _OnShow );
                    
                
                
                
                return 0;
            }
            // With no arguments at all, the parameterless PlayInterlude runs.
            if(gen_param_count == 0)
            {
                
                    PracticeInterludePanel.PlayInterlude(  );
                    
                
                
                
                return 0;
            }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for three or more arguments, or when slot 1 cannot be turned into a
            // System.Action.
            return LuaAPI.luaL_error(L, "invalid arguments to PracticeInterludePanel.PlayInterlude!");
        }
        
		
		
		
		
    }
}
