/*
 * Makes FoodFishMoveComp constructible from Lua with no arguments. It exposes no instance methods,
 * getters or setters.
 */
using StdLua = global::XLua.LuaDLL.Lua;
using LuaCSFunction = global::XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap {
using System;


    public class FoodFishMoveCompWrap {
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(FoodFishMoveComp);
            // All counts are zero because no instance members are registered. Lua can hold the
            // object but cannot call anything on it through this registration.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }
        
        [global::XLua.MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // Exactly one stack value, the class table, is the only accepted form. Any
                // argument passed to the constructor leads to the error below.
                if (StdLua.lua_gettop(L) == 1)
                {
                    var gen_ret = new FoodFishMoveComp();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return StdLua.luaL_error(L, "c# exception:" + gen_e);
            }
            return StdLua.luaL_error(L, "invalid arguments to FoodFishMoveComp constructor!");
            
        }
        
        
		
		
		
		
    }
}
