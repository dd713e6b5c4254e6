/*
 * Makes Food4PlantBubbleMoveComp constructible and callable from Lua. It registers four instance
 * methods and a constructor that takes no arguments. StartMove is the one overloaded member: its
 * callback inspects the argument count and the Lua types of the arguments to choose among four C#
 * overloads. Every other callback reads its arguments by position without checking them.
 */
using StdLua = global::XLua.LuaDLL.Lua;
using LuaCSFunction = global::XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap {
using System;


    public class Food4PlantBubbleMoveCompWrap {
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Food4PlantBubbleMoveComp);
            // Four methods and no getters or setters, matching the four RegisterFunc calls that
            // follow.
            Utils.BeginObjectRegister(type, L, translator, 0, 4, 0, 0, -1);
            
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "StartMove", _m_StartMove);
            Utils.RegisterFunc(L, -3, "BubbleBoom", _m_BubbleBoom);
            Utils.RegisterFunc(L, -3, "Release", _m_Release);
            
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            // The same constructor rule as the other types in this set applies: only the class
            // table may be on the stack.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // Exactly one stack value, which is the class table, means
                // CS.Food4PlantBubbleMoveComp() was called with no arguments.
                if (StdLua.lua_gettop(L) == 1)
                {
                    var gen_ret = new Food4PlantBubbleMoveComp();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return StdLua.luaL_error(L, "invalid arguments to Food4PlantBubbleMoveComp constructor!");
            
        }
        
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // Init expects six stack slots: the receiver, then an int, a GameObject, a
                // Vector3, a HandbookPanelBase and an Action callback, in that order.
                Food4PlantBubbleMoveComp gen_to_be_invoked = (Food4PlantBubbleMoveComp)translator.FastGetCSObj(L, 1);
                int gen_param_0 = StdLua.xlua_tointeger(L, 2);
                UnityEngine.GameObject gen_param_1 = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                // The Vector3 is filled through an out parameter. The translator can build it from
                // the Lua value instead of casting a boxed object.
                UnityEngine.Vector3 gen_param_2;translator.Get(L, 4, out gen_param_2);
                UI.HandbookPanelBase gen_param_3 = (UI.HandbookPanelBase)translator.GetObject(L, 5, typeof(UI.HandbookPanelBase));
                // Converts the Lua function in slot 6 into a System.Action, so Init receives an
                // ordinary C# delegate it can invoke later.
                System.Action gen_param_4 = translator.GetDelegate<System.Action>(L, 6);
                
                gen_to_be_invoked.Init( gen_param_0, gen_param_1, gen_param_2, gen_param_3, gen_param_4 );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_StartMove(System.IntPtr L) {
            
        	try {
        	    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
        	    Food4PlantBubbleMoveComp gen_to_be_invoked = (Food4PlantBubbleMoveComp)translator.FastGetCSObj(L, 1);
            
        	
        	    // The total count includes the receiver in slot 1. The overload with two arguments
        	    // therefore shows up here as 3.
        	    int gen_param_count = StdLua.lua_gettop(L);
        	
            
        	    // The overloads are tried in a fixed order, and the first one whose count and
        	    // types match wins. Here 4 slots with a function in slot 4 pick StartMove(int,
        	    // float, Action).
        	    if(gen_param_count == 4 
        	        && StdLua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER 
        	        && StdLua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER 
        	        && translator.Assignable<System.Action>(L, 4)) 
        	    {
        	        int gen_param_0 = StdLua.xlua_tointeger(L, 2);
        	        // The Lua number arrives as a double and is narrowed to float. A value such as
        	        // 0.1 becomes the nearest float, not an exact copy.
        	        float gen_param_1 = (float)StdLua.lua_tonumber(L, 3);
        	        System.Action gen_param_2 = translator.GetDelegate<System.Action>(L, 4);
        	        
        	        gen_to_be_invoked.StartMove( gen_param_0, gen_param_1, gen_param_2 );
                    
        	        return 0;
        	    }
        	    // Handles obj:StartMove(3, 1.5), where slots 2 and 3 are both numbers and no
        	    // further argument is given.
        	    if(gen_param_count == 3 
        	        && StdLua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER 
        	        && StdLua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) 
        	    {
        	        int gen_param_0 = StdLua.xlua_tointeger(L, 2);
        	        float gen_param_1 = (float)StdLua.lua_tonumber(L, 3);
        	        
        	        gen_to_be_invoked.StartMove( gen_param_0, gen_param_1 );
                    
        	        return 0;
        	    }
        	    // With 5 slots, a Vector3 in slot 4 and a function in slot 5 select the
        	    // four-argument overload.
        	    if(gen_param_count == 5 
        	        && StdLua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER 
        	        && StdLua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER 
        	        && translator.Assignable<UnityEngine.Vector3>(L, 4)
        	        && translator.Assignable<System.Action>(L, 5)) 
        	    {
        	        int gen_param_0 = StdLua.xlua_tointeger(L, 2);
        	        float gen_param_1 = (float)StdLua.lua_tonumber(L, 3);
        	        UnityEngine.Vector3 gen_param_2;translator.Get(L, 4, out gen_param_2);
        	        System.Action gen_param_3 = translator.GetDelegate<System.Action>(L, 5);
        	        
        	        gen_to_be_invoked.StartMove( gen_param_0, gen_param_1, gen_param_2, gen_param_3 );
                    
        	        return 0;
        	    }
        	    // This is the second four-slot case. It is reached only if slot 4 was not
        	    // assignable to Action above, so a Vector3 there selects StartMove(int, float,
        	    // Vector3).
        	    if(gen_param_count == 4 
        	        && StdLua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER 
        	        && StdLua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER 
        	        && translator.Assignable<UnityEngine.Vector3>(L, 4)) 
        	    {
        	        int gen_param_0 = StdLua.xlua_tointeger(L, 2);
        	        float gen_param_1 = (float)StdLua.lua_tonumber(L, 3);
        	        UnityEngine.Vector3 gen_param_2;translator.Get(L, 4, out gen_param_2);
        	        
        	        gen_to_be_invoked.StartMove( gen_param_0, gen_param_1, gen_param_2 );
                    
        	        return 0;
        	    }
            
        	} catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any other shape ends here with a Lua error. Examples are a string in slot 2, or six
            // arguments.
            return StdLua.luaL_error(L, "invalid arguments to Food4PlantBubbleMoveComp.StartMove!");
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_BubbleBoom(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Food4PlantBubbleMoveComp gen_to_be_invoked = (Food4PlantBubbleMoveComp)translator.FastGetCSObj(L, 1);
                
                // BubbleBoom takes no arguments, so only the receiver in slot 1 is read.
                gen_to_be_invoked.BubbleBoom(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Release(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Food4PlantBubbleMoveComp gen_to_be_invoked = (Food4PlantBubbleMoveComp)translator.FastGetCSObj(L, 1);
                
                // Release takes no arguments and returns nothing, so the callback pushes no value
                // and returns 0.
                gen_to_be_invoked.Release(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
