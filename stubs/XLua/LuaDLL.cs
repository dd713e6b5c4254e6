// Stands in for XLua's LuaDLL: the Lua C API calls the generated wrappers make, carried out by KeraLua.
using System;
using System.Text;
using KeraLua;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        // A C# function that fails returns this mark and the message; the Lua trampoline around it raises the error.
        internal static readonly IntPtr ErrorMark = new IntPtr(0x78_6c_75_61);

        internal static KeraLua.Lua State(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int load_error_func(IntPtr L, int Ref)
        {
            var lua = State(L);
            lua.RawGetInteger(LuaRegistry.Index, Ref);
            return lua.GetTop();
        }

        /// <summary>
        /// XLua's luaL_error raises the Lua error itself. This one raises nothing: it returns the
        /// mark and the message as two results. They become an error only when the Lua side wraps
        /// the function with the init chunk's wrap, as PushCSFunction does and as the init chunk
        /// does for most functions ObjectTranslator.Init passes it.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            var lua = State(L);
            lua.PushLightUserData(ErrorMark);
            lua_pushstring(L, message);
            return 2;
        }

        public static void lua_getref(IntPtr L, int reference)
        {
            State(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        public static int lua_gettop(IntPtr L)
        {
            return State(L).GetTop();
        }

        public static bool lua_isfunction(IntPtr L, int idx)
        {
            return State(L).Type(idx) == LuaType.Function;
        }

        public static bool lua_isnil(IntPtr L, int idx)
        {
            return State(L).Type(idx) == LuaType.Nil;
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)State(L).PCall(nArgs, nResults, errfunc);
        }

        public static void lua_pop(IntPtr L, int amount)
        {
            State(L).Pop(amount);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            State(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            State(L).PushNumber(number);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            if (str == null)
                State(L).PushNil();
            else
                State(L).PushBuffer(Encoding.UTF8.GetBytes(str));
        }

        public static void lua_pushuint64(IntPtr L, ulong n)
        {
            State(L).PushInteger(unchecked((long)n));
        }

        public static void lua_pushvalue(IntPtr L, int idx)
        {
            State(L).PushCopy(idx);
        }

        public static void lua_remove(IntPtr L, int idx)
        {
            State(L).Remove(idx);
        }

        public static void lua_settop(IntPtr L, int newTop)
        {
            State(L).SetTop(newTop);
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return State(L).ToBoolean(idx);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            return State(L).ToBuffer(idx, false);
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return State(L).ToNumber(idx);
        }

        public static string lua_tostring(IntPtr L, int idx)
        {
            byte[] bytes = State(L).ToBuffer(idx, false);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static ulong lua_touint64(IntPtr L, int idx)
        {
            var lua = State(L);
            return lua.IsInteger(idx) ? unchecked((ulong)lua.ToInteger(idx)) : (ulong)lua.ToNumber(idx);
        }

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)(int)State(L).Type(idx);
        }

        // The table is at idx and the key on top; the key is replaced by the value, or by the error message.
        public static int xlua_pgettable(IntPtr L, int idx)
        {
            var lua = State(L);
            idx = lua.AbsIndex(idx);
            lua.GetField(LuaRegistry.Index, LuaEnv.GetTableKey);
            lua.PushCopy(idx);
            lua.PushCopy(-3);
            int status = (int)lua.PCall(2, 1, 0);
            lua.Remove(-2);
            return status;
        }

        // The table is at idx, key and value on top; both are popped, an error leaves the message on top.
        public static int xlua_psettable(IntPtr L, int idx)
        {
            var lua = State(L);
            idx = lua.AbsIndex(idx);
            lua.GetField(LuaRegistry.Index, LuaEnv.SetTableKey);
            lua.PushCopy(idx);
            lua.PushCopy(-4);
            lua.PushCopy(-4);
            int status = (int)lua.PCall(3, 0, 0);
            if (status == 0)
                lua.Pop(2);
            return status;
        }

        public static void xlua_pushasciistring(IntPtr L, string str)
        {
            lua_pushstring(L, str);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            State(L).PushInteger(value);
        }

        public static void xlua_pushuint(IntPtr L, uint value)
        {
            State(L).PushInteger(value);
        }

        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return unchecked((int)State(L).ToInteger(idx));
        }

        public static uint xlua_touint(IntPtr L, int idx)
        {
            return unchecked((uint)State(L).ToInteger(idx));
        }
    }
}
