/*
 * Exposes TopicEntranceTitleItem objects to Lua, registering three instance methods (Init,
 * OnLanguageChanged and OnPurchaseCompelete) and no properties. Each method callback fetches its
 * target from stack slot 1, forwards any arguments, and returns 0 because none of the methods
 * hands a value back. A call with no arguments builds a new instance through __CreateInstance. Any
 * C# exception becomes a Lua error carrying the exception's text.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class TopicEntranceTitleItemWrap
    {
        
        private static LuaDLL.lua_CSFunction __Hotfix0_ctor = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_Init = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_OnLanguageChanged = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_OnPurchaseCompelete = null;
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type __type = typeof(TopicEntranceTitleItem);
            
            // The counts are 3 methods and no meta functions, getters or setters, matching the
            // three RegisterFunc calls below.
            Utils.BeginObjectRegister(__type, L, translator, 0, 3, 0, 0);
            
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "OnLanguageChanged", _m_OnLanguageChanged);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "OnPurchaseCompelete", _m_OnPurchaseCompelete);
			
			
            Utils.EndObjectRegister(__type, L, translator, null, null, null,
                    null, null);

            // Registers __CreateInstance as the constructor for the class table.
            Utils.BeginClassRegister(__type, L, __CreateInstance, 1, 0, 0);
            
            
            
            
            Utils.EndClassRegister(__type, L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one value on the stack means no constructor arguments were given.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TopicEntranceTitleItem __cl_gen_ret = new TopicEntranceTitleItem();
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // luaL_error raises a Lua error built from the exception text, and its int result
                // only fills the return type.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Any call that passes arguments ends here, since no overload takes them.
            return LuaAPI.luaL_error(L, "invalid arguments to TopicEntranceTitleItem constructor!");
            
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                // The receiver comes from slot 1 through the translator's fast object lookup.
                TopicEntranceTitleItem gen_to_be_invoked = (TopicEntranceTitleItem)translator.FastGetCSObj(L, 1);
                
            
                // Slot 2 is read as a Lua integer and passed as the topic id.
                int _topicId = LuaAPI.xlua_tointeger(L, 2);
                
                    
                {
                    
                    gen_to_be_invoked.Init( _topicId );
                    
                    
                    // Zero results, since Init returns nothing.
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnLanguageChanged(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TopicEntranceTitleItem gen_to_be_invoked = (TopicEntranceTitleItem)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    // Called with only the receiver, so any extra Lua arguments are ignored.
                    gen_to_be_invoked.OnLanguageChanged(  );
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnPurchaseCompelete(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TopicEntranceTitleItem gen_to_be_invoked = (TopicEntranceTitleItem)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    // Same shape as the other methods: no arguments beyond slot 1 and no results.
                    gen_to_be_invoked.OnPurchaseCompelete(  );
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                // Errors from OnPurchaseCompelete are reported to Lua in the same way as those
                // from the other methods.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
        
    }
}
