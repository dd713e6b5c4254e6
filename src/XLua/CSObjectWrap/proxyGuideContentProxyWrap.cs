/*
 * Exposes proxy.GuideContentProxy to Lua through xLua. Instance callbacks serve lifecycle calls, a
 * step request, a network response handler, several guide-state queries and the CurGuideFlow
 * property. The class table also carries three string message names. Each callback finds the
 * ObjectTranslator for the Lua state, takes the proxy from stack slot 1 and converts later slots
 * into C# values, including proxy.GuideEventType enums. It calls the member and returns how many
 * values it pushed: 1 for bool queries and the getter, 0 otherwise. Exceptions are reported to Lua
 * as errors.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class proxyGuideContentProxyWrap 
    {
        public proxyGuideContentProxyWrap()
        {
        }
        
        
        /// <summary>
        /// Run this before Lua code touches proxy.GuideContentProxy. The object registration must
        /// finish before the class registration begins, because each pair works on the tables its
        /// Begin call left on the stack.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(proxy.GuideContentProxy);
// The counts 0, 15, 1, 1 size the meta, method, getter and setter tables. They match the fifteen
// RegisterFunc calls at -3, the one getter at -2 and the one setter at -1, so they must change
// whenever a member is added or removed.
Utils.BeginObjectRegister(type, L, translator, 0, 15, 1, 1, -1);
Utils.RegisterFunc(L, -3, "Init", (XLua.LuaDLL.lua_CSFunction)_m_Init);
Utils.RegisterFunc(L, -3, "Destory", (XLua.LuaDLL.lua_CSFunction)_m_Destory);
Utils.RegisterFunc(L, -3, "AddNotify", (XLua.LuaDLL.lua_CSFunction)_m_AddNotify);
Utils.RegisterFunc(L, -3, "RemoveNotify", (XLua.LuaDLL.lua_CSFunction)_m_RemoveNotify);
// NewGuideStepRequest and OnSaveNewGuideRespone are exposed like the other methods. Lua can
// therefore both send a step and feed a response package straight to the proxy.
Utils.RegisterFunc(L, -3, "NewGuideStepRequest", (XLua.LuaDLL.lua_CSFunction)_m_NewGuideStepRequest);
Utils.RegisterFunc(L, -3, "OnSaveNewGuideRespone", (XLua.LuaDLL.lua_CSFunction)_m_OnSaveNewGuideRespone);
Utils.RegisterFunc(L, -3, "InitGuideInfo", (XLua.LuaDLL.lua_CSFunction)_m_InitGuideInfo);
Utils.RegisterFunc(L, -3, "IsNeedEnterGuideFlow", (XLua.LuaDLL.lua_CSFunction)_m_IsNeedEnterGuideFlow);
Utils.RegisterFunc(L, -3, "IsFinishGuideFlow", (XLua.LuaDLL.lua_CSFunction)_m_IsFinishGuideFlow);
Utils.RegisterFunc(L, -3, "IsFinishGuide", (XLua.LuaDLL.lua_CSFunction)_m_IsFinishGuide);
Utils.RegisterFunc(L, -3, "IsSaveFinishGuideFlow", (XLua.LuaDLL.lua_CSFunction)_m_IsSaveFinishGuideFlow);
Utils.RegisterFunc(L, -3, "OnHandleFinishGuideStep", (XLua.LuaDLL.lua_CSFunction)_m_OnHandleFinishGuideStep);
Utils.RegisterFunc(L, -3, "ChangeGuideEventState", (XLua.LuaDLL.lua_CSFunction)_m_ChangeGuideEventState);
Utils.RegisterFunc(L, -3, "OnGMFinishGuideEventFlow", (XLua.LuaDLL.lua_CSFunction)_m_OnGMFinishGuideEventFlow);
Utils.RegisterFunc(L, -3, "IsOpenRace", (XLua.LuaDLL.lua_CSFunction)_m_IsOpenRace);
Utils.RegisterFunc(L, -2, "CurGuideFlow", (XLua.LuaDLL.lua_CSFunction)_g_get_CurGuideFlow);
Utils.RegisterFunc(L, -1, "CurGuideFlow", (XLua.LuaDLL.lua_CSFunction)_s_set_CurGuideFlow);

// No extra index or array handlers are supplied. Member lookups use only the tables filled above.
Utils.EndObjectRegister(type, L, translator, null, null,
    null, null, null);

// The first count, 4, sizes the class table above the three RegisterObject entries that follow.
// Raise it together with any new static entry.
Utils.BeginClassRegister(type, L, __CreateInstance, 4, 0, 0);
// RegisterObject at -4 stores a string under each field name of the class table. Lua reads
// proxy.GuideContentProxy.MsgEnterGuideStep as the text "GuideContentProxy.MsgGuideStep"; the
// field name and the stored text differ here, so look up the value rather than the key.
Utils.RegisterObject(L, translator, -4, "MsgEnterGuideStep", "GuideContentProxy.MsgGuideStep");
Utils.RegisterObject(L, translator, -4, "MsgFinishGuideStep", "GuideContentProxy.MsgFinishGuideStep");
Utils.RegisterObject(L, translator, -4, "MsgEventGuideFingerAni", "GuideContentProxy.MsgEventGuideFingerAni");

// Closes the class table. From here, calling proxy.GuideContentProxy in Lua routes to
// __CreateInstance.
Utils.EndClassRegister(type, L, translator);
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A top of 1 means only the class table came in with the call, so the constructor
                // takes no Lua arguments. Any extra argument reaches the invalid-arguments error
                // below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    proxy.GuideContentProxy gen_ret = new proxy.GuideContentProxy();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch(System.Exception gen_e) {
                // The exception text is prefixed with "c# exception:" and raised as a Lua error,
                // so it does not cross back into the Lua runtime as a C# exception.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.GuideContentProxy constructor!");
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    // The receiver sits at slot 1 for colon calls such as obj:Init(). A wrong type
                    // makes the cast throw, and a null makes the call throw; both end in the
                    // catch.
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    // Init returns nothing and nothing is pushed, so Lua gets no results.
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
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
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
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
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
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.RemoveNotify(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_NewGuideStepRequest(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // The step value in slot 2 is read as an int. For obj:NewGuideStepRequest(5),
                    // slot 2 holds 5 and that value is passed on.
                    int var = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.NewGuideStepRequest( var );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnSaveNewGuideRespone(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // Slot 2 must convert to a Core.Network.MessagePackage through the translator.
                    // The cast throws if the conversion yields another type, and the catch reports
                    // that as a Lua error.
                    Core.Network.MessagePackage msg = (Core.Network.MessagePackage)translator.GetObject(L, 2, typeof(Core.Network.MessagePackage));
                    
                    gen_to_be_invoked.OnSaveNewGuideRespone( msg );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitGuideInfo(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
                    // InitGuideInfo takes no arguments, so only slot 1 is read.
                    gen_to_be_invoked.InitGuideInfo(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsNeedEnterGuideFlow(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // translator.Get with an out parameter converts slot 2 into the GuideEventType
                    // enum. The enum queries and actions below read their argument the same way.
                    proxy.GuideEventType src;translator.Get(L, 2, out src);
                    
                        bool gen_ret = gen_to_be_invoked.IsNeedEnterGuideFlow( src );
                        // The result goes back as a Lua boolean, and the callback returns 1 for
                        // that one value.
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsFinishGuideFlow(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // IsFinishGuideFlow reads its GuideEventType from slot 2 the same way as
                    // IsNeedEnterGuideFlow, then returns one boolean.
                    proxy.GuideEventType type;translator.Get(L, 2, out type);
                    
                        bool gen_ret = gen_to_be_invoked.IsFinishGuideFlow( type );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsFinishGuide(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
                        // IsFinishGuide takes no arguments, so only the receiver is read before
                        // the query runs.
                        bool gen_ret = gen_to_be_invoked.IsFinishGuide(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsSaveFinishGuideFlow(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // Slot 2 again becomes a GuideEventType. The boolean from
                    // IsSaveFinishGuideFlow is the single value returned.
                    proxy.GuideEventType type;translator.Get(L, 2, out type);
                    
                        bool gen_ret = gen_to_be_invoked.IsSaveFinishGuideFlow( type );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnHandleFinishGuideStep(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // OnHandleFinishGuideStep returns nothing, so after the enum conversion and
                    // the call the callback reports 0 results.
                    proxy.GuideEventType type;translator.Get(L, 2, out type);
                    
                    gen_to_be_invoked.OnHandleFinishGuideStep( type );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ChangeGuideEventState(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // ChangeGuideEventState takes the enum from slot 2 and returns nothing to Lua.
                    proxy.GuideEventType etype;translator.Get(L, 2, out etype);
                    
                    gen_to_be_invoked.ChangeGuideEventState( etype );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnGMFinishGuideEventFlow(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    // OnGMFinishGuideEventFlow follows the same pattern: one GuideEventType from
                    // slot 2, no results pushed.
                    proxy.GuideEventType type;translator.Get(L, 2, out type);
                    
                    gen_to_be_invoked.OnGMFinishGuideEventFlow( type );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsOpenRace(System.IntPtr L)
        {
            try {
            
                {
                    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                    
                        // IsOpenRace takes no arguments and hands its bool back as a single Lua
                        // boolean.
                        bool gen_ret = gen_to_be_invoked.IsOpenRace(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CurGuideFlow(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                // The enum value of CurGuideFlow is pushed through the translator. The return of 1
                // after the try reports that one value.
                translator.Push(L, gen_to_be_invoked.CurGuideFlow);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurGuideFlow(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.GuideContentProxy gen_to_be_invoked = (proxy.GuideContentProxy)translator.FastGetCSObj(L, 1);
                // The assigned Lua value in slot 2 is converted to GuideEventType before it is
                // stored. If the conversion throws, the catch reports the error and CurGuideFlow
                // keeps its old value.
                proxy.GuideEventType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurGuideFlow = gen_value;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter pushes nothing, so it returns 0.
            return 0;
        }
    }
}
