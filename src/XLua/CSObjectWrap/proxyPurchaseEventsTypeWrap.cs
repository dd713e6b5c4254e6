/*
 * Exposes proxy.PurchaseEventsType to an xLua state so Lua scripts can read eight named constants
 * from its class table and create new instances. __Register first sets up an instance metatable
 * with no members, then builds the class table with __CreateInstance as its constructor, which Lua
 * invokes when it calls that table.
 */
#pragma warning disable 414
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class proxyPurchaseEventsTypeWrap 
    {
        private static XLua.LuaDLL.lua_CSFunction cachedFunction;
        
        public proxyPurchaseEventsTypeWrap()
        {
		}
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            System.Type type = typeof(proxy.PurchaseEventsType);
            // All zero counts, so Lua-side instances of this type get no methods, getters or
            // setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, 
                null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 9, 0, 0);
            // Each entry maps its key to a string identical to the key, so in Lua PurchaseFail
            // holds "PurchaseFail".
            Utils.RegisterObject(L, translator, -4, "PurchaseCompelete", "PurchaseCompelete");
            Utils.RegisterObject(L, translator, -4, "PurchaseFail", "PurchaseFail");
            Utils.RegisterObject(L, translator, -4, "PurchaseSDKPaysuc", "PurchaseSDKPaysuc");
            Utils.RegisterObject(L, translator, -4, "QrShowPayCodNotice", "QrShowPayCodNotice");
            Utils.RegisterObject(L, translator, -4, "QrCodePaySuccessNotice", "QrCodePaySuccessNotice");
            Utils.RegisterObject(L, translator, -4, "NOTIFY_RECHARGE_ID", "NOTIFY_RECHARGE_ID");
            Utils.RegisterObject(L, translator, -4, "PlayerIsNew", "PlayerIsNew");
            Utils.RegisterObject(L, translator, -4, "ShowFollowView", "ShowFollowView");
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack height of one means Lua called the class table with no arguments; any
                // extra argument falls through to the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    proxy.PurchaseEventsType gen_ret = new proxy.PurchaseEventsType();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exceptions from construction or pushing are turned into Lua errors that carry
                // the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.PurchaseEventsType constructor!");
            
        }
        
		
		
		
		
    }
}
