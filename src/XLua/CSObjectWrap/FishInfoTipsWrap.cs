/*
 * Exposes FishInfoTips instances to Lua scripts through xLua. __Register fills the type's method,
 * getter and setter tables and installs a constructor. Every callback below follows the same
 * pattern: it finds the ObjectTranslator for the Lua state, reads the C# object from stack slot 1
 * and any arguments from the slots after it, then calls the matching member. It returns the number
 * of values pushed back to Lua, and any C# exception is raised as a Lua error instead of crossing
 * into native code.
 */
using StdLua = global::XLua.LuaDLL.Lua;
using LuaCSFunction = global::XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap {
using System;


    /// <summary>
    /// Holds only static callbacks and keeps no state of its own; every call gets what it needs
    /// from the Lua state it is given.
    /// </summary>
    public class FishInfoTipsWrap {
        
        /// <summary>
        /// Must run before Lua code touches FishInfoTips, because the tables it builds are what
        /// make colon calls and field access on instances resolve.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(FishInfoTips);
            // The counts 7, 2 and 2 size the method, getter and setter tables and match the
            // RegisterFunc calls below. Keep them in step when adding or removing members.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 2, 2, -1);
            
            // Index -3 refers to the method table that BeginObjectRegister left on the stack. Lua
            // calls such as tips:UpdateInfo() are looked up here by the exact string given.
            Utils.RegisterFunc(L, -3, "__Init", _m___Init);
            Utils.RegisterFunc(L, -3, "ShowFishName", _m_ShowFishName);
            Utils.RegisterFunc(L, -3, "IsBeCovered", _m_IsBeCovered);
            Utils.RegisterFunc(L, -3, "UpdateInfo", _m_UpdateInfo);
            Utils.RegisterFunc(L, -3, "Release", _m_Release);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, -3, "SetActive", _m_SetActive);
            
            // Index -2 is the getter table, so reading tips.Entity from Lua runs _g_get_Entity.
            Utils.RegisterFunc(L, -2, "Entity", _g_get_Entity);
            Utils.RegisterFunc(L, -2, "transform", _g_get_transform);
            
            // Index -1 is the setter table. The same names as the getters appear here so that
            // assigning tips.Entity from Lua routes to _s_set_Entity.
            Utils.RegisterFunc(L, -1, "Entity", _s_set_Entity);
            Utils.RegisterFunc(L, -1, "transform", _s_set_transform);
            
            // Passing null for every extra hook means only the functions registered above are
            // reachable on instances.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            // Installs __CreateInstance as the constructor for CS.FishInfoTips(...) calls. No
            // static fields or properties are registered.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // A Lua constructor call passes the class table itself as the single stack value.
                // A count of exactly 1 therefore means no constructor arguments, and any other
                // count falls through to the error below.
                if (StdLua.lua_gettop(L) == 1)
                {
                    var gen_ret = new FishInfoTips();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error that carries the exception text, and returning its
                // result is how the error leaves this callback.
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match, for example CS.FishInfoTips(x),
            // where the stack holds 2 values.
            return StdLua.luaL_error(L, "invalid arguments to FishInfoTips constructor!");
            
        }
        
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m___Init(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // Slot 1 holds the receiver because Lua's colon syntax tips:__Init(go, rt) passes
                // the object first. The GameObject is therefore in slot 2 and the RectTransform in
                // slot 3.
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // Neither the argument count nor the argument types are checked before the values
                // are read. Whatever GetObject yields for these slots is passed straight on to
                // __Init.
                UnityEngine.GameObject gen_param_0 = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                UnityEngine.RectTransform gen_param_1 = (UnityEngine.RectTransform)translator.GetObject(L, 3, typeof(UnityEngine.RectTransform));
                
                gen_to_be_invoked.__Init( gen_param_0, gen_param_1 );
                
                
                
                // Returning 0 tells Lua this call produced no results.
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_ShowFishName(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                FishFlockEntity gen_param_0 = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
                
                gen_to_be_invoked.ShowFishName( gen_param_0 );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_IsBeCovered(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                FishFlockEntity gen_param_0 = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
                
                // The bool result is pushed as a native Lua boolean, and returning 1 tells Lua
                // there is one value to take from the stack.
                var gen_ret = gen_to_be_invoked.IsBeCovered( gen_param_0 );
                StdLua.lua_pushboolean(L, gen_ret);
            
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_UpdateInfo(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.UpdateInfo(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Release(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.Release(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Destroy(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.Destroy(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_SetActive(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // lua_toboolean treats only nil and false as false, so tips:SetActive(0) or a call
                // with the argument left out resolves to true and false respectively.
                bool gen_param_0 = StdLua.lua_toboolean(L, 2);
                
                gen_to_be_invoked.SetActive( gen_param_0 );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_Entity(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // Pushes whatever Entity currently holds, converted by the translator, as the
                // single value the getter returns.
                translator.Push(L, gen_to_be_invoked.Entity);
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return sits after the try block, so a value is reported only when the push above
            // did not throw.
            return 1;
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_transform(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // The transform field is read and pushed the same way as Entity, and the pushed
                // value is the getter's single result.
                translator.Push(L, gen_to_be_invoked.transform);
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_Entity(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // For a setter call Lua passes the instance in slot 1 and the assigned value in
                // slot 2. The value is cast to FishFlockEntity before it is stored.
                gen_to_be_invoked.Entity = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return 0 because an assignment produces no value in Lua.
            return 0;
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_transform(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FishInfoTips gen_to_be_invoked = (FishInfoTips)translator.FastGetCSObj(L, 1);
                // Overwrites the transform field directly with the value from slot 2, cast to
                // UnityEngine.Transform.
                gen_to_be_invoked.transform = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
