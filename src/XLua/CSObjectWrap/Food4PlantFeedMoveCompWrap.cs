/*
 * Makes Food4PlantFeedMoveComp available to Lua. Scripts can create an instance with no arguments
 * and call its parameterless Init, which is the only member registered.
 */
using StdLua = global::XLua.LuaDLL.Lua;
using LuaCSFunction = global::XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap {
using System;


    public class Food4PlantFeedMoveCompWrap {
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Food4PlantFeedMoveComp);
            // The counts register one method and no getters or setters, which matches the single
            // Init entry.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // The constructor accepts only a call with no arguments, where the single stack
                // value is the class table.
                if (StdLua.lua_gettop(L) == 1)
                {
                    var gen_ret = new Food4PlantFeedMoveComp();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any other argument count, which Lua sees as an error.
            return StdLua.luaL_error(L, "invalid arguments to Food4PlantFeedMoveComp constructor!");
            
        }
        
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Init(System.IntPtr L) {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Food4PlantFeedMoveComp gen_to_be_invoked = (Food4PlantFeedMoveComp)translator.FastGetCSObj(L, 1);
                
                // Init is called with no arguments, so anything after the receiver in slot 1 is
                // ignored.
                gen_to_be_invoked.Init(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
