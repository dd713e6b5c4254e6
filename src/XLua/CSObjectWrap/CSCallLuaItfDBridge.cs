/*
 * Presents a Lua table as a C# implementation of CSCallLua.ItfD, so C# code can call add and read
 * or write f1 and f2 on the table held by luaReference. Each member takes the environment lock and
 * pushes the table from the registry. It then works on the table through the shared Lua stack and
 * pops back to the height it found. Lua errors are thrown through luaEnv.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap {
    public class CSCallLuaItfDBridge : LuaBase, CSCallLua.ItfD {
        public CSCallLuaItfDBridge(int reference, XLua.LuaEnv luaenv) : base(reference, luaenv) {
        }
        /// <summary>
        /// Builds a bridge around an existing registry reference and returns it as a LuaBase.
        /// </summary>
        public static XLua.LuaBase __Create(int reference, XLua.LuaEnv luaenv) {
            return new CSCallLuaItfDBridge(reference, luaenv);
        }
        int CSCallLua.ItfD.@add(int a, int b) {
        // The lock covers the whole call because every step pushes to, reads from and pops the one
        // shared Lua stack.
        lock (luaEnv.luaEnvLock) {
                IntPtr L = luaEnv.L;
            // oldTop is the stack slot of the pushed error handler. lua_pcall below uses it as its
            // message handler, and the function's result later lands just above it, at oldTop + 1.
            int oldTop = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            LuaDLL.Lua.xlua_pushasciistring(L, "add");
            if (0 != LuaDLL.Lua.xlua_pgettable(L, -2)) {
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            }

            // A missing or non-function field is not called; a message is pushed and thrown
            // instead.
            if (!LuaDLL.Lua.lua_isfunction(L, -1)) {
                LuaDLL.Lua.xlua_pushasciistring(L, "no such function add");
                luaEnv.ThrowExceptionFromError(oldTop - 1);
            }
            // These two steps turn [handler, table, fn] into [handler, fn, table], which makes the
            // table the first argument. With a and b, that gives the three arguments passed to
            // lua_pcall.
            LuaDLL.Lua.lua_pushvalue(L, -2);
            LuaDLL.Lua.lua_remove(L, -3);
            LuaDLL.Lua.xlua_pushinteger(L, a);
            LuaDLL.Lua.xlua_pushinteger(L, b);
            
            int __gen_error = LuaDLL.Lua.lua_pcall(L, 3, 1, oldTop);
            if(__gen_error != 0)
                luaEnv.ThrowExceptionFromError(oldTop - 1);
                int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, oldTop + 1);
                // Dropping to oldTop - 1 removes both the result and the error handler, which
                // restores the stack to its height before the call.
                LuaDLL.Lua.lua_settop(L, oldTop - 1);
                return __gen_ret;
        }
        }
        
        int CSCallLua.ItfD.f1 {
            get {
                lock (luaEnv.luaEnvLock) {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaDLL.Lua.lua_gettop(L);
                    LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushasciistring(L, "f1");
                    if (0 != LuaDLL.Lua.xlua_pgettable(L, -2)) {
                        luaEnv.ThrowExceptionFromError(oldTop);
                    }

                    int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, -1);
                    // No error handler is pushed here. The table and the value are the only two
                    // items added, so popping two returns the stack to oldTop.
                    LuaDLL.Lua.lua_pop(L, 2);
                    return __gen_ret;
                }
            }
            
            set {
                lock (luaEnv.luaEnvLock) {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaDLL.Lua.lua_gettop(L);
                    LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushasciistring(L, "f1");
                    LuaDLL.Lua.xlua_pushinteger(L, value);
                    
                    // With the table, key and value pushed, psettable at -3 consumes the key and
                    // value, so a single pop removes the table.
                    if (0 != LuaDLL.Lua.xlua_psettable(L, -3)) {
                        luaEnv.ThrowExceptionFromError(oldTop);
                    }
                    LuaDLL.Lua.lua_pop(L, 1);
                }
            }
        }
        
        /// <summary>
        /// f2 follows the same stack steps as f1, keyed by "f2".
        /// </summary>
        int CSCallLua.ItfD.f2 {
            get {
                lock (luaEnv.luaEnvLock) {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaDLL.Lua.lua_gettop(L);
                    LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushasciistring(L, "f2");
                    if (0 != LuaDLL.Lua.xlua_pgettable(L, -2)) {
                        luaEnv.ThrowExceptionFromError(oldTop);
                    }

                    int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, -1);
                    LuaDLL.Lua.lua_pop(L, 2);
                    return __gen_ret;
                }
            }
            
            set {
                lock (luaEnv.luaEnvLock) {
                    IntPtr L = luaEnv.L;
                    int oldTop = LuaDLL.Lua.lua_gettop(L);
                    LuaDLL.Lua.lua_getref(L, luaReference);
                    LuaDLL.Lua.xlua_pushasciistring(L, "f2");
                    LuaDLL.Lua.xlua_pushinteger(L, value);
                    
                    if (0 != LuaDLL.Lua.xlua_psettable(L, -3)) {
                        luaEnv.ThrowExceptionFromError(oldTop);
                    }
                    LuaDLL.Lua.lua_pop(L, 1);
                }
            }
        }
        
    }
}
