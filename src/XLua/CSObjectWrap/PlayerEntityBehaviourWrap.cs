/*
 * Lets Lua scripts running under xLua create a PlayerEntityBehaviour and read or assign its Entity
 * and Rigidbody members. __Register must run on a Lua state before any of this is reachable from
 * Lua. It records two getter callbacks and two setter callbacks in the object registration, and
 * the constructor callback in the class registration. Each callback looks up the ObjectTranslator
 * bound to the same state and moves values between the Lua stack and C#. Any C# exception is
 * turned into a Lua error.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class PlayerEntityBehaviourWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(PlayerEntityBehaviour);
			// The last two counts, 2 getters and 2 setters, match the four RegisterFunc calls that
			// follow. The leading zeros mean no metamethods and no instance methods are exposed.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Entity", _g_get_Entity);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Rigidbody", _g_get_Rigidbody);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Entity", _s_set_Entity);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Rigidbody", _s_set_Rigidbody);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // A class field count of 1 with nothing registered before EndClassRegister. The other
		    // registrations in this document add one to this count for each static function or
		    // constant they put on the class.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Only a call that leaves exactly one stack slot builds an object. Any extra
                // argument skips this branch and reaches the "invalid arguments" error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    PlayerEntityBehaviour gen_ret = new PlayerEntityBehaviour();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PlayerEntityBehaviour constructor!");
            
        }
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Entity(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Slot 1 holds the Lua-side object, and FastGetCSObj hands back the C# instance it
			    // refers to. If that instance is another type, the cast throws and the catch
			    // reports it as a Lua error.
			    PlayerEntityBehaviour gen_to_be_invoked = (PlayerEntityBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Entity);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returning 1 tells Lua that the pushed Entity is the one result of the field read.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Rigidbody(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    PlayerEntityBehaviour gen_to_be_invoked = (PlayerEntityBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Rigidbody);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Entity(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    PlayerEntityBehaviour gen_to_be_invoked = (PlayerEntityBehaviour)translator.FastGetCSObj(L, 1);
                // Slot 2 holds the value being assigned and is converted to Entity.PlayerEntity
                // before the member is set. The setter leaves nothing on the stack, so it returns
                // 0.
                gen_to_be_invoked.Entity = (Entity.PlayerEntity)translator.GetObject(L, 2, typeof(Entity.PlayerEntity));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Rigidbody(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    PlayerEntityBehaviour gen_to_be_invoked = (PlayerEntityBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Rigidbody = (UnityEngine.Rigidbody)translator.GetObject(L, 2, typeof(UnityEngine.Rigidbody));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
