/*
 * Exposes OceanDropDownItem to Lua through xLua. __Register builds the object metatable with four
 * instance methods and getters and setters for three fields, and installs __CreateInstance as the
 * constructor on the class table. Each callback follows the same path: it finds the
 * ObjectTranslator for the Lua state, reads the target object from stack slot 1 and any arguments
 * from later slots, calls into C#, pushes any result, and returns how many values it pushed. C#
 * exceptions are caught and raised to Lua as Lua errors that carry the exception text, so Lua
 * callers see failures as ordinary errors.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;

    /// <summary>
    /// Holds only static callbacks and keeps no state between calls, so each callback looks up its
    /// translator again from L.
    /// </summary>
    public class OceanDropDownItemWrap
    {
        public OceanDropDownItemWrap()
        {
        }
        public static void __Register(System.IntPtr L)
        {
            // The translator found for this Lua state converts between Lua stack values and C#
            // objects for the registrations below.
            ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
            System.Type cls = typeof(OceanDropDownItem);
            // The trailing 0, 4, 3, 3 equal the registrations that follow: no metamethods, four
            // methods, three getters and three setters. Keep these counts in step when a member is
            // added or removed.
            Utils.BeginObjectRegister(cls, L, _transform, 0, 4, 3, 3);
            // Each string is the key that Lua code indexes with, so renaming one breaks any script
            // that calls the old name.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnInit", _m_UnInit);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnClickDropDownItem", _m_OnClickDropDownItem);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMsgDropDowmChange", _m_OnMsgDropDowmChange);
            // The getters and setters are registered under the same three names, so from Lua each
            // field reads and writes like a plain property.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_checkObj", _g_get_m_checkObj);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_checkText", _g_get_m_checkText);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_noText", _g_get_m_noText);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_checkObj", _s_set_m_checkObj);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_checkText", _s_set_m_checkText);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_noText", _s_set_m_noText);
            Utils.EndObjectRegister(cls, L, _transform, null, null, null, null, null);

            // __CreateInstance becomes the function Lua calls to construct the type, and the two
            // zeros mean no static getters or setters are registered.
            Utils.BeginClassRegister(cls, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(cls, L, _transform);
        }

        /// <summary>
        /// Constructor callback that builds a new object and returns it as its single result, but
        /// only when the Lua stack holds exactly one value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                // A count of 1 is the only accepted shape. For example, a call that passes one
                // extra argument leaves 2 values, skips construction and falls through to the
                // invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {

                    OceanDropDownItem __cl_gen_ret = new OceanDropDownItem();
                    // Push wraps the new object for Lua, and returning 1 tells Lua that one result
                    // is on the stack.
                    _transform.Push(L, __cl_gen_ret);

                    return 1;
                }

            }
            catch (System.Exception __gen_e)
            {
                // Any C# exception, including one thrown inside the constructor, becomes a Lua
                // error whose message contains the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            // This line is reached only when the stack count was not 1.
            return LuaAPI.luaL_error(L, "invalid arguments to OceanDropDownItem constructor!");
        }

        /// <summary>
        /// Called as a method from Lua, with slot 1 as the target object and slot 2 as the index.
        /// It returns 0 because Init gives nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 holds another type, the cast throws and the catch below turns that
                // into a Lua error.
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);

                // The argument is read with no type check, so the Lua caller must pass a number
                // here.
                int index = LuaAPI.xlua_tointeger(L, 2);

                _this.Init( index );

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        /// <summary>
        /// Has the same shape as _m_Init but reads only slot 1, so any extra Lua arguments are
        /// ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnInit(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);

                _this.UnInit();

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        /// <summary>
        /// Forwards to OnClickDropDownItem with no arguments and returns no values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnClickDropDownItem(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);

                _this.OnClickDropDownItem();

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        /// <summary>
        /// Reads the index from slot 2 exactly as _m_Init does and forwards it to
        /// OnMsgDropDowmChange.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnMsgDropDowmChange(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);

                int index = LuaAPI.xlua_tointeger(L, 2);

                _this.OnMsgDropDowmChange( index );

                return 0;
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }

        /// <summary>
        /// Getter that pushes the current field value and returns 1. The return sits after the try,
        /// so only the success path reaches it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_checkObj(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                _transform.Push(L, _this.m_checkObj);
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 1;
        }

        /// <summary>
        /// Same getter pattern, applied to the m_checkText field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_checkText(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                _transform.Push(L, _this.m_checkText);
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 1;
        }

        /// <summary>
        /// Same getter pattern, applied to the m_noText field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_noText(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                _transform.Push(L, _this.m_noText);
            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 1;
        }

        /// <summary>
        /// Setter: slot 1 is the object and slot 2 the new value. GetObject converts slot 2 toward
        /// GameObject before the cast, and nothing is pushed, hence the return of 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_checkObj(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                _this.m_checkObj = (UnityEngine.GameObject)_transform.GetObject(L, 2, typeof(UnityEngine.GameObject));

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_checkText(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                // Both text setters convert slot 2 to UnityEngine.UI.Text. A value of another type
                // can make the cast fail, which surfaces as a Lua error.
                _this.m_checkText = (UnityEngine.UI.Text)_transform.GetObject(L, 2, typeof(UnityEngine.UI.Text));

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_noText(System.IntPtr L)
        {
            try
            {
                ObjectTranslator _transform = ObjectTranslatorPool.Instance.Find(L);
                OceanDropDownItem _this = (OceanDropDownItem)_transform.FastGetCSObj(L, 1);
                _this.m_noText = (UnityEngine.UI.Text)_transform.GetObject(L, 2, typeof(UnityEngine.UI.Text));

            }
            catch (System.Exception __gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }

            return 0;
        }
    }
}
