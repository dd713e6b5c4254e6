/*
 * Binds CustomScenesManager to Lua through the xLua stack API. __Register fills the per-object
 * registration with fifteen method wrappers plus a getter and setter for CurGameScene. It then
 * fills the class registration with the constructor and the static loadingTime accessors. Each
 * wrapper finds the ObjectTranslator for the state, reads the receiver from stack slot 1 and
 * arguments from slot 2 onward, calls the C# member, pushes any result and returns how many values
 * it pushed. Overloaded methods choose a branch by argument count and type, and every wrapper
 * turns a C# exception into a Lua error.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class CustomScenesManagerWrap
    {
        public static void __Register(IntPtr L)
        {
            // The translator is looked up from the state pointer on each call, as in every wrapper
            // below.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(CustomScenesManager);
            // The counts passed here match the registrations that follow before EndObjectRegister:
            // fifteen METHOD_IDX entries, one getter and one setter.
            Utils.BeginObjectRegister(type, L, translator, 0, 15, 1, 1);
            
            
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadMainSceneFromLogin", _m_LoadMainSceneFromLogin);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReLoadMainSceneFromLogin", _m_ReLoadMainSceneFromLogin);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadMainSceneFromOther", _m_LoadMainSceneFromOther);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadOceanScene", _m_LoadOceanScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadBattleScene", _m_LoadBattleScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadRaceScene", _m_LoadRaceScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadDeepSeaBossScene", _m_LoadDeepSeaBossScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadOceanLandBossScene", _m_LoadOceanLandBossScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GotoLoginPanelTV", _m_GotoLoginPanelTV);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GoBackLoginPanel", _m_GoBackLoginPanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GoBackLoginSceneAndReLogin", _m_GoBackLoginSceneAndReLogin);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsOnLandScene", _m_IsOnLandScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GoBackLoginSceneAndReCheckVersion", _m_GoBackLoginSceneAndReCheckVersion);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadScene", _m_LoadScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadSceneAsync", _m_LoadSceneAsync);
			
			// The getter and setter share the name CurGameScene but go into separate index tables.
			// Reading the field and assigning it therefore route to different wrappers.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurGameScene", _g_get_CurGameScene);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurGameScene", _s_set_CurGameScene);
            
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);
			
			
			// The class-level registration uses __CreateInstance as the constructor and exposes
			// loadingTime as its only static member, through one getter and one setter.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			
            
            
            
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "loadingTime", _g_get_loadingTime);
			
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "loadingTime", _s_set_loadingTime);
			
			Utils.EndClassRegister(type, L, translator);
        }

        
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only the argument-free form is accepted, so the stack must hold exactly one
                // value. A call with any extra argument skips this branch and falls to the
                // invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    CustomScenesManager gen_ret = new CustomScenesManager();
                    translator.Push(L, gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error whose text is "c# exception:" followed by the
                // exception. Its result is returned so the callback still has an int value; every
                // wrapper below handles exceptions this way.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This is reached only when the argument-count test fails, not after an exception.
            return LuaAPI.luaL_error(L, "invalid arguments to CustomScenesManager constructor!");
            
        }
        
		
        
		
        
        
        
        
        
        
		
		
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadMainSceneFromLogin(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the receiver from a colon call. If it converts to some other type,
                // the cast throws InvalidCastException, which the catch turns into a Lua error.
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                // There is no count or type check here: slot 2 is read as a delegate whatever it
                // holds, and any further arguments are never read.
                System.Action _callback = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.LoadMainSceneFromLogin( _callback );
                
                
                
                // Returns 0 because the method is void and nothing is pushed for Lua.
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ReLoadMainSceneFromLogin(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // The three-argument form is tried first. It needs a delegate-assignable slot
                    // 2 and a real boolean in slot 3, so a number or nil in slot 3 matches neither
                    // branch and ends in the invalid-arguments error.
                    if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action>(L, 2) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        System.Action _callback = translator.GetDelegate<System.Action>(L, 2);
                        bool _needShowLogoAd = LuaAPI.lua_toboolean(L, 3);
                        
                        gen_to_be_invoked.ReLoadMainSceneFromLogin( _callback, _needShowLogoAd );
                        
                        
                        
                        return 0;
                    }
                }
                {
                    // Example: mgr:ReLoadMainSceneFromLogin(cb) leaves two values on the stack
                    // (the receiver and cb). It fails the three-value test and lands here.
                    if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action>(L, 2))
                    {
                        System.Action _callback = translator.GetDelegate<System.Action>(L, 2);
                        // When the flag is omitted, it defaults to true.
                        bool _needShowLogoAd = true;
                        
                        gen_to_be_invoked.ReLoadMainSceneFromLogin( _callback, _needShowLogoAd );
                        
                        
                        
                        return 0;
                    }
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CustomScenesManager.ReLoadMainSceneFromLogin!");
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadMainSceneFromOther(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                // The panel type is converted from slot 2 without an Assignable check, so a bad
                // value is handled only by whatever the translator does and by the catch.
                UI.PanelType _panelType;translator.Get(L, 2, out _panelType);
                    
                
                gen_to_be_invoked.LoadMainSceneFromOther( _panelType );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadOceanScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Overloads are matched from the longest argument list down. Each shorter
                    // branch fills the omitted trailing integers with 0, and slots 3 and 4 are
                    // tested as numbers before xlua_tointeger reads them.
                    if(LuaAPI.lua_gettop(L) == 4 && translator.Assignable<GameSceneType>(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4))
                    {
                        GameSceneType mode;translator.Get(L, 2, out mode);
                        int nextSceneIdx = LuaAPI.xlua_tointeger(L, 3);
                        int brStatus = LuaAPI.xlua_tointeger(L, 4);
                        
                        gen_to_be_invoked.LoadOceanScene( mode, nextSceneIdx, brStatus );
                        
                        
                        
                        return 0;
                    }
                }
                {
                    // Example: mgr:LoadOceanScene(mode, 5) puts three values on the stack and
                    // fails the four-value test. It lands here with nextSceneIdx 5 and brStatus 0.
                    if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<GameSceneType>(L, 2) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        GameSceneType mode;translator.Get(L, 2, out mode);
                        int nextSceneIdx = LuaAPI.xlua_tointeger(L, 3);
                        int brStatus = 0;
                        
                        gen_to_be_invoked.LoadOceanScene( mode, nextSceneIdx, brStatus );
                        
                        
                        
                        return 0;
                    }
                }
                {
                    // With the mode alone, both nextSceneIdx and brStatus default to 0.
                    if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<GameSceneType>(L, 2))
                    {
                        GameSceneType mode;translator.Get(L, 2, out mode);
                        int nextSceneIdx = 0;
                        int brStatus = 0;
                        
                        gen_to_be_invoked.LoadOceanScene( mode, nextSceneIdx, brStatus );
                        
                        
                        
                        return 0;
                    }
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // This is reached when no branch matched, for example with five arguments or a
            // non-number in slot 3.
            return LuaAPI.luaL_error(L, "invalid arguments to CustomScenesManager.LoadOceanScene!");
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadBattleScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                // No arguments are read beyond the receiver, so any extra values are ignored.
                gen_to_be_invoked.LoadBattleScene(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadRaceScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                // The mode is read from slot 2 with no count or type check. LoadDeepSeaBossScene
                // and LoadOceanLandBossScene below read their mode the same way.
                GameSceneType mode;translator.Get(L, 2, out mode);
                    
                
                gen_to_be_invoked.LoadRaceScene( mode );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadDeepSeaBossScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                GameSceneType mode;translator.Get(L, 2, out mode);
                    
                
                gen_to_be_invoked.LoadDeepSeaBossScene( mode );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadOceanLandBossScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                GameSceneType mode;translator.Get(L, 2, out mode);
                    
                
                gen_to_be_invoked.LoadOceanLandBossScene( mode );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GotoLoginPanelTV(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                gen_to_be_invoked.GotoLoginPanelTV(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GoBackLoginPanel(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // The callback form applies only when exactly two values are on the stack and
                    // slot 2 can become an Action.
                    if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action>(L, 2))
                    {
                        System.Action _callback = translator.GetDelegate<System.Action>(L, 2);
                        
                        gen_to_be_invoked.GoBackLoginPanel( _callback );
                        
                        
                        
                        return 0;
                    }
                }
                {
                    // With only the receiver on the stack, the method is called with a null
                    // callback. A second argument that is not a function fails both tests and
                    // reaches the error below.
                    if(LuaAPI.lua_gettop(L) == 1)
                    {
                        System.Action _callback = null;
                        
                        gen_to_be_invoked.GoBackLoginPanel( _callback );
                        
                        
                        
                        return 0;
                    }
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to CustomScenesManager.GoBackLoginPanel!");
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GoBackLoginSceneAndReLogin(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                // As in LoadMainSceneFromLogin, the callback is read from slot 2 unchecked;
                // GoBackLoginSceneAndReCheckVersion does the same.
                System.Action _callback_ = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.GoBackLoginSceneAndReLogin( _callback_ );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsOnLandScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                bool gen_ret = gen_to_be_invoked.IsOnLandScene(  );
                // The boolean is pushed and 1 returned, so Lua receives it as the call's single
                // result.
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GoBackLoginSceneAndReCheckVersion(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
            
                System.Action _callback_ = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.GoBackLoginSceneAndReCheckVersion( _callback_ );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                // Both strings and the callback come from fixed slots 2 to 4 without type checks,
                // so the argument order from Lua must be name, story id, then callback.
                string sceneName = LuaAPI.lua_tostring(L, 2);
                    
                string storyId = LuaAPI.lua_tostring(L, 3);
                    
                System.Action callback = translator.GetDelegate<System.Action>(L, 4);
                    
                
                gen_to_be_invoked.LoadScene( sceneName, storyId, callback );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadSceneAsync(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
            
            
                
                string sceneName = LuaAPI.lua_tostring(L, 2);
                    
                System.Action loadFinish = translator.GetDelegate<System.Action>(L, 3);
                    
                
                System.Collections.IEnumerator gen_ret = gen_to_be_invoked.LoadSceneAsync( sceneName, loadFinish );
                // The enumerator goes back to Lua as an object through PushAny. This wrapper does
                // not iterate it, so stepping through it is left to the receiver of the returned
                // value.
                translator.PushAny(L, gen_ret);
                    
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
		
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CurGameScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
                // This instance getter reads the receiver from slot 1 and pushes the enum value
                // through the translator. The return of 1 sits after the try, so only the success
                // path reaches it.
                translator.Push(L, gen_to_be_invoked.CurGameScene);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_loadingTime(IntPtr L)
        {
            try {
                // loadingTime is static, so no receiver is read and the float is pushed as a Lua
                // number.
                LuaAPI.lua_pushnumber(L, CustomScenesManager.loadingTime);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		
		
		
		
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CurGameScene(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                CustomScenesManager gen_to_be_invoked = (CustomScenesManager)translator.FastGetCSObj(L, 1);
                // In this instance setter, slot 1 is the receiver and slot 2 holds the new value.
                GameSceneType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurGameScene = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_loadingTime(IntPtr L)
        {
            try {
				
                // This static setter has no receiver, so the new value is in slot 1. The Lua
                // number is narrowed to float, so 0.1 is stored as the nearest float value rather
                // than exactly.
                CustomScenesManager.loadingTime = (float)LuaAPI.lua_tonumber(L, 1);
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        

		
		
    }
}
