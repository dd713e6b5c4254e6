/*
 * Exposes FoodInfoTips instances to Lua through xLua. It registers six methods and a read/write
 * Entity property, plus a constructor that takes no arguments. Each callback resolves the
 * translator, takes the receiver from stack slot 1, reads any arguments positionally without
 * checking count or type, and calls the member. C# exceptions are raised as Lua errors. The result
 * count tells Lua how many values were pushed.
 */
using StdLua = global::XLua.LuaDLL.Lua;
using LuaCSFunction = global::XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap {
using System;


    public class FoodInfoTipsWrap {
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(FoodInfoTips);
            // Six methods, one getter and one setter, matching the registrations below. These
            // sizes need updating whenever a member is added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 1, 1, -1);
            
            // Methods are matched by the exact string name from Lua, so the order of registration
            // does not matter.
            Utils.RegisterFunc(L, -3, "ShowFishName", _m_ShowFishName);
            Utils.RegisterFunc(L, -3, "__Init", _m___Init);
            Utils.RegisterFunc(L, -3, "UpdateInfo", _m_UpdateInfo);
            Utils.RegisterFunc(L, -3, "Release", _m_Release);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, -3, "SetActive", _m_SetActive);
            
            // Only Entity is exposed as a property, so reading any other field name from Lua does
            // not reach a C# getter through this registration.
            Utils.RegisterFunc(L, -2, "Entity", _g_get_Entity);
            
            Utils.RegisterFunc(L, -1, "Entity", _s_set_Entity);
            
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // A count of 1 means the class table alone is on the stack, which is a constructor
                // call with no arguments.
                if (StdLua.lua_gettop(L) == 1)
                {
                    var gen_ret = new FoodInfoTips();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return StdLua.luaL_error(L, "invalid arguments to FoodInfoTips constructor!");
            
        }
        
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_ShowFishName(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                // Slot 2 must hold a FishFlockEntity. The value is cast without checking, so a
                // failure to convert surfaces through the catch block as a Lua error.
                FishFlockEntity gen_param_0 = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
                
                gen_to_be_invoked.ShowFishName( gen_param_0 );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m___Init(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                // The GameObject is read from slot 2 and the RectTransform from slot 3, after the
                // receiver in slot 1.
                UnityEngine.GameObject gen_param_0 = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                UnityEngine.RectTransform gen_param_1 = (UnityEngine.RectTransform)translator.GetObject(L, 3, typeof(UnityEngine.RectTransform));
                
                gen_to_be_invoked.__Init( gen_param_0, gen_param_1 );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_UpdateInfo(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                
                // UpdateInfo takes no arguments and returns nothing, so the callback returns 0.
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
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                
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
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                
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
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                // lua_toboolean yields false only for nil or false. Any number, including 0, turns
                // the object active.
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
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                // Pushes the current Entity value, and the single return value below reports it to
                // Lua.
                translator.Push(L, gen_to_be_invoked.Entity);
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_Entity(System.IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                FoodInfoTips gen_to_be_invoked = (FoodInfoTips)translator.FastGetCSObj(L, 1);
                // The value assigned from Lua arrives in slot 2 and is cast to FishFlockEntity
                // before it replaces Entity.
                gen_to_be_invoked.Entity = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
            } catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
