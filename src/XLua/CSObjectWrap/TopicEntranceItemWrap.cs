/*
 * Exposes TopicEntranceItem objects to Lua. __Register installs the Init and OpenTopic methods,
 * getters for BallTrans and TopicId, and a setter for BallTrans only, so TopicId is read-only from
 * Lua. Each callback pulls the target from stack slot 1, converts any further arguments from later
 * slots, and calls the C# member. Getters push one value and report 1, while the setter and the
 * methods push nothing and report 0. Construction from Lua succeeds only with no arguments, and
 * any C# exception surfaces as a Lua error with the exception text.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class TopicEntranceItemWrap
    {
        
        private static LuaDLL.lua_CSFunction __Hotfix0_ctor = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_Init = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_OpenTopic = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_g_get_BallTrans = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_g_get_TopicId = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_s_set_BallTrans = null;
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type __type = typeof(TopicEntranceItem);
            
            // The counts are 0 meta functions, 2 methods, 2 getters and 1 setter, one slot for
            // each RegisterFunc call below.
            Utils.BeginObjectRegister(__type, L, translator, 0, 2, 2, 1);
            
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "OpenTopic", _m_OpenTopic);
            
			// Getters and setters go into separate tables, so the name BallTrans can appear in
			// both.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "BallTrans", _g_get_BallTrans);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TopicId", _g_get_TopicId);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "BallTrans", _s_set_BallTrans);
			
			
            Utils.EndObjectRegister(__type, L, translator, null, null, null,
                    null, null);

            // __CreateInstance becomes the constructor used when Lua creates a TopicEntranceItem.
            Utils.BeginClassRegister(__type, L, __CreateInstance, 1, 0, 0);
            
            
            
            
            Utils.EndClassRegister(__type, L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one stack value means no constructor arguments. Any other count reaches
                // the argument error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TopicEntranceItem __cl_gen_ret = new TopicEntranceItem();
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // Turns a failing constructor into a Lua error with the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to TopicEntranceItem constructor!");
            
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TopicEntranceItem gen_to_be_invoked = (TopicEntranceItem)translator.FastGetCSObj(L, 1);
                
            
                // Arguments are read from slots 2 to 4 in the order of Init's parameters: an
                // integer id, a GameObject, and the value at slot 4 converted to a System.Action
                // delegate.
                int _topicId = LuaAPI.xlua_tointeger(L, 2);
                UnityEngine.GameObject _topicBtn = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                System.Action _selChange = translator.GetDelegate<System.Action>(L, 4);
                
                    
                {
                    
                    gen_to_be_invoked.Init( _topicId, _topicBtn, _selChange );
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OpenTopic(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                // Slot 1 holds the receiver, and OpenTopic takes no further arguments.
                TopicEntranceItem gen_to_be_invoked = (TopicEntranceItem)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    gen_to_be_invoked.OpenTopic(  );
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BallTrans(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TopicEntranceItem gen_to_be_invoked = (TopicEntranceItem)translator.FastGetCSObj(L, 1);
                // Transform is pushed through the translator as an object. The value stays on the
                // stack and is counted by the return 1 below.
                translator.Push(L, gen_to_be_invoked.BallTrans);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no exception occurred, and reports the one pushed value.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TopicId(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TopicEntranceItem gen_to_be_invoked = (TopicEntranceItem)translator.FastGetCSObj(L, 1);
                // TopicId is pushed as a plain Lua integer rather than through the translator.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.TopicId);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_BallTrans(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                TopicEntranceItem gen_to_be_invoked = (TopicEntranceItem)translator.FastGetCSObj(L, 1);
                // In a setter call, slot 2 holds the value being assigned. It is converted to
                // Transform before it is stored.
                gen_to_be_invoked.BallTrans = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // An assignment produces no results for Lua.
            return 0;
        }
        
		
		
		
		
    }
}
