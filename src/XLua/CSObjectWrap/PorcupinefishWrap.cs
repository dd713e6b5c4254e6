/*
 * Exposes Porcupinefish to Lua as a parameterless constructor, read and write access to its
 * m_bigState and m_smallState GameObject members, and two name constants on the class table.
 * __Register wires the accessors into the object registration and the constants into the class
 * registration. Each accessor finds the translator for the calling Lua state and takes the
 * instance from slot 1. It then either pushes the member or stores slot 2 into it, and any
 * exception becomes a Lua error.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class PorcupinefishWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Porcupinefish);
			// Two getters and two setters, matching the four RegisterFunc calls below. The object
			// has no instance methods here.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_bigState", _g_get_m_bigState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_smallState", _g_get_m_smallState);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_bigState", _s_set_m_bigState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_smallState", _s_set_m_smallState);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // 3 is one more than the two constants registered below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			// The constant's value is evaluated once, here at registration, and placed in the
			// class table. Lua then reads that stored value rather than reaching back into C# each
			// time.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "FloatAnimName", Porcupinefish.FloatAnimName);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SwimmingAnimName", Porcupinefish.SwimmingAnimName);
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Only a call with exactly one stack slot constructs a Porcupinefish; extra
                // arguments lead to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    Porcupinefish gen_ret = new Porcupinefish();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Porcupinefish constructor!");
            
        }
        
		
        
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_bigState(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // A slot 1 that does not hold a Porcupinefish makes the cast throw, and the catch
			    // reports it to Lua.
			    Porcupinefish gen_to_be_invoked = (Porcupinefish)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_bigState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // One value, the GameObject that was just pushed, becomes the result of the Lua field
            // read.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_smallState(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Porcupinefish gen_to_be_invoked = (Porcupinefish)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_smallState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_bigState(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Porcupinefish gen_to_be_invoked = (Porcupinefish)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to a GameObject and stored. The setter leaves nothing on the
                // stack and returns 0.
                gen_to_be_invoked.m_bigState = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_smallState(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Porcupinefish gen_to_be_invoked = (Porcupinefish)translator.FastGetCSObj(L, 1);
                // Same pattern as m_bigState: slot 1 is the fish and slot 2 is the GameObject
                // being assigned.
                gen_to_be_invoked.m_smallState = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
