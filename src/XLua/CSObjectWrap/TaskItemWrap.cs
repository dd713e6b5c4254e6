/*
 * Exposes TaskItem objects to Lua. __Register builds the type's metatables, and the static
 * callbacks below run when Lua constructs a TaskItem or calls Init, UnInit or OnShow on one. Each
 * method callback finds the translator for the calling state, reads the target object from stack
 * slot 1 and any arguments from the slots after it, then calls the C# member. It returns the
 * number of values it pushed back. Any C# exception is turned into a Lua error that carries the
 * exception text.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class TaskItemWrap
    {
        
        private static LuaDLL.lua_CSFunction __Hotfix0_ctor = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_Init = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_UnInit = null;
        private static LuaDLL.lua_CSFunction __Hotfix0_m_OnShow = null;
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type __type = typeof(TaskItem);
            
            // The counts passed here are 0 meta functions, 3 methods, 0 getters and 0 setters.
            // They match the RegisterFunc calls that follow, all of which go to the method table.
            Utils.BeginObjectRegister(__type, L, translator, 0, 3, 0, 0);
            
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "UnInit", _m_UnInit);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "OnShow", _m_OnShow);
			
			
            Utils.EndObjectRegister(__type, L, translator, null, null, null,
                    null, null);

            // __CreateInstance is handed over as the constructor used when Lua creates a TaskItem
            // from the class table.
            Utils.BeginClassRegister(__type, L, __CreateInstance, 1, 0, 0);
            
            
            
            
            Utils.EndClassRegister(__type, L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a stack of exactly one value is accepted, meaning no arguments besides slot
                // 1. Any other count falls through to the argument error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    TaskItem __cl_gen_ret = new TaskItem();
                    // Pushes the new object, and the return value of 1 tells Lua one result is on
                    // the stack.
                    translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // luaL_error raises a Lua error with the exception text appended. Its int return
                // only satisfies the callback signature.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached only when the argument count did not match.
            return LuaAPI.luaL_error(L, "invalid arguments to TaskItem constructor!");
            
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                // Slot 1 holds the TaskItem the method was invoked on.
                TaskItem gen_to_be_invoked = (TaskItem)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    gen_to_be_invoked.Init(  );
                    
                    
                    // Init gives nothing back, so zero results are reported.
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnInit(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TaskItem gen_to_be_invoked = (TaskItem)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    gen_to_be_invoked.UnInit(  );
                    
                    
                    // UnInit also returns no values to Lua.
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnShow(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TaskItem gen_to_be_invoked = (TaskItem)translator.FastGetCSObj(L, 1);
                
            
                // Slot 2 is read as a Lua integer for the count, and slot 3 is converted into a
                // PracticeStep through the translator's typed Get.
                int _curCount = LuaAPI.xlua_tointeger(L, 2);
                PracticeStep _curStep;translator.Get(L, 3, out _curStep);
                
                
                    
                {
                    
                    gen_to_be_invoked.OnShow( _curCount, _curStep );
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
        
    }
}
