/*
 * Exposes proxy.ClothesProxy to Lua scripts through xLua. __Register fills the per-object method,
 * getter and setter tables, then builds the class table whose constructor is __CreateInstance.
 * Every callback takes the same path: find the ObjectTranslator bound to the Lua state, read the
 * proxy from stack slot 1, convert any later slots to C# values, call the matching member, and
 * push any result. The int a callback returns is the number of values it left on the Lua stack,
 * and a C# exception becomes a Lua error instead of escaping into native code.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using System.Collections.Generic;


namespace XLua.CSObjectWrap
{
    public class proxyClothesProxyWrap 
    {
        public proxyClothesProxyWrap()
        {
        }
        
        
        /// <summary>
        /// Must run for a Lua state before scripts use proxy.ClothesProxy. The translator found for
        /// L here is the same one each callback looks up again from the state.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(proxy.ClothesProxy);
// The counts 0, 8, 1, 1 size the meta, method, getter and setter tables, and they match the eight
// method registrations, one getter and one setter below. Adding or removing a member means
// changing these numbers as well.
Utils.BeginObjectRegister(type, L, translator, 0, 8, 1, 1, -1);
// Index -3 is the method table BeginObjectRegister left on the stack, -2 the getter table and -1
// the setter table. These offsets hold only while nothing else is pushed between the
// registrations.
Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
Utils.RegisterFunc(L, -3, "Destory", (XLua.LuaDLL.lua_CSFunction)_m_Destory);
Utils.RegisterFunc(L, -3, "AddNotify", (XLua.LuaDLL.lua_CSFunction)_m_AddNotify);
Utils.RegisterFunc(L, -3, "RemoveNotify", (XLua.LuaDLL.lua_CSFunction)_m_RemoveNotify);
Utils.RegisterFunc(L, -3, "BuyGoodsResRequest", (XLua.LuaDLL.lua_CSFunction)_m_BuyGoodsResRequest);
Utils.RegisterFunc(L, -3, "SaveWardrobeRequest", (XLua.LuaDLL.lua_CSFunction)_m_SaveWardrobeRequest);
Utils.RegisterFunc(L, -3, "WardrobeRequest", (XLua.LuaDLL.lua_CSFunction)_m_WardrobeRequest);
Utils.RegisterFunc(L, -3, "HaveClothes", (XLua.LuaDLL.lua_CSFunction)_m_HaveClothes);
// RoleClothesDic is registered under one name twice, as a getter at -2 and a setter at -1. Reading
// obj.RoleClothesDic and assigning to it from Lua therefore reach two different callbacks.
Utils.RegisterFunc(L, -2, "RoleClothesDic", (XLua.LuaDLL.lua_CSFunction)_g_get_RoleClothesDic);
Utils.RegisterFunc(L, -1, "RoleClothesDic", (XLua.LuaDLL.lua_CSFunction)_s_set_RoleClothesDic);

// No extra index or array handlers are passed, so member access on instances is served from the
// tables registered above.
Utils.EndObjectRegister(type, L, translator, null, null,
    null, null, null);

// The class table gets __CreateInstance as its constructor, so proxy.ClothesProxy() in Lua lands
// there. The zero counts mean no static getters or setters are added.
Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class table passes that table as the first argument, so a stack top
                // of 1 means the script gave no arguments. Any extra argument skips construction
                // and falls through to the error after the try.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    proxy.ClothesProxy gen_ret = new proxy.ClothesProxy();
                    // The new proxy is handed to Lua through the translator and is the single
                    // value returned.
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                // luaL_error raises a Lua error carrying the exception text, so the Lua caller
                // sees a normal script error.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.ClothesProxy constructor!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    // Slot 1 is the receiver from a colon call such as obj:Init(). If it holds
                    // another C# type the cast throws, and if it yields null the call below
                    // throws; the catch turns either into a Lua error.
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    // Init is void and nothing was pushed, so the count of results is 0.
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destory(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.Destory(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNotify(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.AddNotify(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotify(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.RemoveNotify(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BuyGoodsResRequest(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    // Arguments start at slot 2, after the receiver. For
                    // obj:BuyGoodsResRequest(1001, 3) the stack holds obj at 1, 1001 at 2 (read as
                    // an unsigned 64-bit id) and 3 at 3 (read as an int count).
                    ulong _id = LuaAPI.lua_touint64(L, 2);
                    int _cnt = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.BuyGoodsResRequest( _id, _cnt );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveWardrobeRequest(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    // The translator converts slot 2 into a COMMON.Surface before the call. The
                    // cast throws if the conversion yields a different type, and the catch reports
                    // that as a Lua error.
                    COMMON.Surface additional = (COMMON.Surface)translator.GetObject(L, 2, typeof(COMMON.Surface));
                    
                    gen_to_be_invoked.SaveWardrobeRequest( additional );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_WardrobeRequest(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.WardrobeRequest(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HaveClothes(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                    // HaveClothes takes an int, so the Lua number in slot 2 is read with
                    // xlua_tointeger.
                    int id = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.HaveClothes( id );
                        // The C# bool becomes a Lua boolean. The return of 1 tells Lua that this
                        // one value is the result of obj:HaveClothes(id).
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RoleClothesDic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                // The property value is pushed through the translator. The return of 1 after the
                // try reports that single pushed value.
                translator.Push(L, gen_to_be_invoked.RoleClothesDic);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RoleClothesDic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.ClothesProxy gen_to_be_invoked = (proxy.ClothesProxy)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to a dictionary keyed by unsigned 64-bit ids whose values
                // are dictionaries keyed by int. The converted object replaces the proxy's
                // RoleClothesDic outright, and nothing is pushed, so the setter returns 0.
                gen_to_be_invoked.RoleClothesDic = (System.Collections.Generic.Dictionary<ulong, System.Collections.Generic.Dictionary<int, BACKPACK.Goods>>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<ulong, System.Collections.Generic.Dictionary<int, BACKPACK.Goods>>));
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
