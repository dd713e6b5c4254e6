/*
 * Lets C# code drive a Lua table as a System.Collections.IEnumerator. The bridge holds a registry
 * reference to the table and, for each interface member, looks up the field with the same name on
 * it. MoveNext and Reset call that field as a method, with the table as self, under an error
 * handler. Current only reads the field's value and does not call it. Each member holds the
 * environment lock and leaves the Lua stack at the height it found, both on success and on the
 * error paths.
 */
namespace XLua.CSObjectWrap
{
	using System.Collections.Generic;
	using System.Collections;
    using UnityEngine;
	using LuaAPI = XLua.LuaDLL.Lua;
	using XLua;
    
    public class SystemCollectionsIEnumeratorBridge: LuaBase, System.Collections.IEnumerator
    {
        public SystemCollectionsIEnumeratorBridge(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

		/// <summary>
		/// Factory with the constructor's signature, returning the bridge typed as LuaBase.
		/// </summary>
		public static LuaBase __Create(int reference, LuaEnv luaenv)
        {
            return new SystemCollectionsIEnumeratorBridge(reference, luaenv);
        }


        bool System.Collections.IEnumerator.MoveNext()
        {
            // Holding the lock for the whole sequence stops other threads from pushing onto the
            // shared stack between these steps.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                // The error handler is pushed first, so errFunc - 1 is the stack height before
                // this call and is the height every exit restores.
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "MoveNext");

                // Replaces the key with the value of table.MoveNext, leaving the stack as:
                // handler, table, value.
                if (0 != LuaAPI.xlua_pgettable(L, -2))
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // A missing field gives nil, which fails this check and is raised as an error
                // instead of being called.
                if(!LuaAPI.lua_isfunction(L,-1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function MoveNext");
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Copies the table above the function and then removes the original, leaving
                // handler, function, table so that the table goes in as the single self argument.
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0) 
				{ 
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				}
                
                // The one requested result sits just above the handler. Lua truthiness applies, so
                // only nil and false give false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                // Drops both the result and the handler.
                LuaAPI.lua_settop(L, errFunc - 1);
				return __gen_ret;
            }
        }
        
        void System.Collections.IEnumerator.Reset()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "Reset");

                if (0 != LuaAPI.xlua_pgettable(L, -2))
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                if(!LuaAPI.lua_isfunction(L,-1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function Reset");
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);
                // Zero results are requested, so whatever Reset returns in Lua is discarded.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (__gen_error != 0) 
				{ 
					luaEnv.ThrowExceptionFromError(errFunc - 1);
				}
                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        object System.Collections.IEnumerator.Current  
        {
            get 
            {
                lock (luaEnv.luaEnvLock)
                {
                    var L = luaEnv.L;
                    int oldTop = LuaAPI.lua_gettop(L);
                    ObjectTranslator translator_ = luaEnv.translator;
                    LuaAPI.lua_getref(L, luaReference);
                    LuaAPI.xlua_pushasciistring(L, "Current");

                    // Unlike the two methods, there is no function check here: whatever the field
                    // holds is converted, nil included.
                    if (0 != LuaAPI.xlua_pgettable(L, -2))
                    {
                        luaEnv.ThrowExceptionFromError(oldTop);
                    }

                    object __gen_ret = translator_.GetObject(L, -1, typeof(object));
                    // Pops the value and the table. No handler was pushed in this getter, which is
                    // why the error path restores oldTop instead.
                    LuaAPI.lua_pop(L, 2);
                    return __gen_ret;
                }
            }
        }
	}
}
