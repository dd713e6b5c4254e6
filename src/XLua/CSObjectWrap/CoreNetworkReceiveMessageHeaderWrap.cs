/*
 * Makes ReceiveMessageHeader usable from Lua through xLua. __Register puts the two instance
 * methods, GetHeaderLength and Decode, on the object table and a zero-argument constructor on the
 * class table; there are no static fields. Each callback reads its arguments from the Lua stack,
 * calls the header object and pushes the results. It turns any C# exception into a Lua error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;

    public class CoreNetworkReceiveMessageHeaderWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Core.Network.ReceiveMessageHeader);
            // The 2 sizes the method table for the two RegisterFunc calls that follow.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 0, 0, -1);

            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetHeaderLength", _m_GetHeaderLength);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Decode", _m_Decode);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls ReceiveMessageHeader() with no arguments, only the called class
                // table is on the stack. Any argument makes the top exceed 1 and ends in the
                // invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    Core.Network.ReceiveMessageHeader created = new Core.Network.ReceiveMessageHeader();

                    translator.Push(L, created);
                    return 1;
                }
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Core.Network.ReceiveMessageHeader constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_GetHeaderLength(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.ReceiveMessageHeader target = (Core.Network.ReceiveMessageHeader)translator.FastGetCSObj(L, 1);

                int length = target.GetHeaderLength();
                LuaAPI.xlua_pushinteger(L, length);

                return 1;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_Decode(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Core.Network.ReceiveMessageHeader target = (Core.Network.ReceiveMessageHeader)translator.FastGetCSObj(L, 1);

                // The Lua string in slot 2 is read as a byte array, and slot 3 gives the starting
                // offset.
                byte[] buffer = LuaAPI.lua_tobytes(L, 2);
                int offset = LuaAPI.xlua_tointeger(L, 3);

                int result = target.Decode(buffer, ref offset);
                LuaAPI.xlua_pushinteger(L, result);
                // Lua has no by-ref parameters, so the updated offset is pushed as a second result
                // after the decoded value. For a plain ReceiveMessageHeader, h:Decode(buf, 7)
                // returns 0 and 7.
                LuaAPI.xlua_pushinteger(L, offset);

                return 2;
            }
            catch (System.Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
        }
    }
}
