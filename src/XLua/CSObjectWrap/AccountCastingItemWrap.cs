/*
 * Exposes AccountCastingItem to Lua through xLua. __Register fills the type's method, getter and
 * setter tables and installs a constructor. Each callback finds the translator for the Lua state
 * and reads the target object from stack slot 1. It reads any arguments from the following slots,
 * calls the C# member, and returns how many values it pushed back. Any C# exception is caught and
 * raised in Lua as an error whose text starts with "c# exception:", so a failing call never leaves
 * the C# side with an unhandled exception.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class AccountCastingItemWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(AccountCastingItem);
            // The counts are metamethods 0, methods 9, getters 7 and setters 7, matching the
            // registrations below. The tables are sized from these counts, so adding or removing a
            // registration means updating them too.
            Utils.BeginObjectRegister(type, L, translator, 0, 9, 7, 7, -1);

            // Index -3 is the method table pushed by BeginObjectRegister. A Lua call such as
            // item:InitUI() is looked up here by name.
            Utils.RegisterFunc(L, -3, "Start", _m_Start);
            Utils.RegisterFunc(L, -3, "OnDestroy", _m_OnDestroy);
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "InitCreateRole", _m_InitCreateRole);
            Utils.RegisterFunc(L, -3, "UnInit", _m_UnInit);
            Utils.RegisterFunc(L, -3, "InitUI", _m_InitUI);
            Utils.RegisterFunc(L, -3, "OnClickAddRoleBtn", _m_OnClickAddRoleBtn);
            Utils.RegisterFunc(L, -3, "OnClickChangRoleBtn", _m_OnClickChangRoleBtn);
            Utils.RegisterFunc(L, -3, "OnRoledataNameChange", _m_OnRoledataNameChange);

            // Index -2 is the getter table, so reading item.m_rootObj in Lua runs the matching
            // _g_get_ function.
            Utils.RegisterFunc(L, -2, "m_rootObj", _g_get_m_rootObj);
            Utils.RegisterFunc(L, -2, "m_tickObj", _g_get_m_tickObj);
            Utils.RegisterFunc(L, -2, "m_headBgObj", _g_get_m_headBgObj);
            Utils.RegisterFunc(L, -2, "m_headIcon", _g_get_m_headIcon);
            Utils.RegisterFunc(L, -2, "m_lvText", _g_get_m_lvText);
            Utils.RegisterFunc(L, -2, "m_addBgObj", _g_get_m_addBgObj);
            Utils.RegisterFunc(L, -2, "m_nameText", _g_get_m_nameText);

            // Index -1 is the setter table, so assigning item.m_rootObj = x in Lua runs the
            // matching _s_set_ function with x at stack slot 2.
            Utils.RegisterFunc(L, -1, "m_rootObj", _s_set_m_rootObj);
            Utils.RegisterFunc(L, -1, "m_tickObj", _s_set_m_tickObj);
            Utils.RegisterFunc(L, -1, "m_headBgObj", _s_set_m_headBgObj);
            Utils.RegisterFunc(L, -1, "m_headIcon", _s_set_m_headIcon);
            Utils.RegisterFunc(L, -1, "m_lvText", _s_set_m_lvText);
            Utils.RegisterFunc(L, -1, "m_addBgObj", _s_set_m_addBgObj);
            Utils.RegisterFunc(L, -1, "m_nameText", _s_set_m_nameText);

            // Closes the object registration and pops the tables pushed at the start. The null
            // arguments leave no custom indexers.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Registers __CreateInstance as the constructor called when Lua calls the class table.
            // There are no static getters or setters.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack depth of exactly 1 means Lua passed only the class table itself, as in
                // AccountCastingItem(). Any extra argument skips construction and falls through to
                // the "invalid arguments" error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    AccountCastingItem instance = new AccountCastingItem();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Exceptions, including failures inside the constructor, become Lua errors
                // carrying the full exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count does not match the parameterless constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to AccountCastingItem constructor!");
        }

        private static AccountCastingItem GetSelf(ObjectTranslator translator, IntPtr L)
        {
            // Colon calls such as item:Start() put the object at slot 1. If that slot does not
            // hold an AccountCastingItem, the cast throws and the caller's catch turns it into a
            // Lua error.
            return (AccountCastingItem)translator.FastGetCSObj(L, 1);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Start(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Nothing is pushed back, so the Lua call yields no values.
                GetSelf(translator, L).Start();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnDestroy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // OnDestroy runs UnInit, so calling it from Lua also destroys the slot's root
                // object.
                GetSelf(translator, L).OnDestroy();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                AccountCastingItem self = GetSelf(translator, L);
                // For item:Init(role, toggleObj) the stack is [item, role, toggleObj], so the role
                // is at slot 2 and the toggle at slot 3. A nil role arrives as null and selects
                // the create-role layout.
                RoleData roleData = (RoleData)translator.GetObject(L, 2, typeof(RoleData));
                GameObject toggle = (GameObject)translator.GetObject(L, 3, typeof(GameObject));
                // A null toggle makes Init throw at its GetComponent call. The exception is then
                // reported to Lua by the catch below.
                self.Init(roleData, toggle);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_InitCreateRole(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // InitCreateRole relies on m_rootObj already being set, so Lua should call InitUI
                // or Init first.
                GetSelf(translator, L).InitCreateRole();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_UnInit(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // After this call the root object is destroyed, so later calls on this item from
                // Lua are not expected to find its UI.
                GetSelf(translator, L).UnInit();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_InitUI(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).InitUI();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnClickAddRoleBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Runs the same handler as the button, including the create-character request,
                // without needing a click.
                GetSelf(translator, L).OnClickAddRoleBtn();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnClickChangRoleBtn(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).OnClickChangRoleBtn();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_OnRoledataNameChange(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).OnRoledataNameChange();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_rootObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Pushes the field's current value, which may be null if it was never assigned.
                translator.Push(L, GetSelf(translator, L).m_rootObj);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Placed after the try block so that an exception returns the Lua error instead.
            // Otherwise exactly one value, the pushed field, is returned.
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_tickObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // m_tickObj holds whatever Init last took from the toggle, so reading it before
                // Init gives its unassigned value.
                translator.Push(L, GetSelf(translator, L).m_tickObj);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_headBgObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).m_headBgObj);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_headIcon(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).m_headIcon);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_lvText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).m_lvText);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_addBgObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).m_addBgObj);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_nameText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, GetSelf(translator, L).m_nameText);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_rootObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua's new value sits at slot 2, after the object at slot 1. GetObject converts
                // it to a GameObject before the field is overwritten.
                GetSelf(translator, L).m_rootObj = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Setters push nothing, so they return 0.
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_tickObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).m_tickObj = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_headBgObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).m_headBgObj = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_headIcon(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The value must convert to an Image. The other text setters below do the same
                // with Text.
                GetSelf(translator, L).m_headIcon = (Image)translator.GetObject(L, 2, typeof(Image));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_lvText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).m_lvText = (Text)translator.GetObject(L, 2, typeof(Text));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_addBgObj(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).m_addBgObj = (GameObject)translator.GetObject(L, 2, typeof(GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_nameText(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GetSelf(translator, L).m_nameText = (Text)translator.GetObject(L, 2, typeof(Text));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
