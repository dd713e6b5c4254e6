/*
 * Exposes PlayerIconManager to Lua as a parameterless constructor plus the static GenerateSprite,
 * and registers no instance members. GenerateSprite's callback takes a surface and a Lua function
 * from the stack and forwards them. The Lua function is converted into an Action<Sprite>, so any
 * sprite reaches Lua through that function rather than as a return value.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class PlayerIconManagerWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(PlayerIconManager);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // 2 is one more than the single static function registered below, which matches the
		    // counting used by the other class registrations here.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GenerateSprite", _m_GenerateSprite_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // A constructor call with any argument fails this one-slot test and falls through
                // to the "invalid arguments" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    PlayerIconManager gen_ret = new PlayerIconManager();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PlayerIconManager constructor!");
            
        }
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GenerateSprite_xlua_st_(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                // No argument count is checked: slot 1 is taken as the Surface and slot 2 goes
                // through GetDelegate to become an Action<Sprite>.
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                System.Action<UnityEngine.Sprite> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.Sprite>>(L, 2);
                
                    PlayerIconManager.GenerateSprite( _surface, _onCompleted );
                    
                
                
                
                // Returns 0 because nothing is pushed; whatever GenerateSprite produces is handed
                // to the delegate, not to the stack.
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
