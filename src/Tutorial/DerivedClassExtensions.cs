/*
 * Exposes a base class and extension methods to Lua through XLua attributes with GenFlag.No. Each
 * extension logs and then returns a property read from the object, or calls GenericMethod with
 * String fixed as the type argument.
 */
using System;

using UnityEngine;

namespace Tutorial
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class BaseClass
    {
        /// <summary>
        /// Static, so it is shared by all instances; BSFunc logs its current value.
        /// </summary>
        public static int BSF = 1;
        public int BMF { get; set; }

        public static void BSFunc()
        {
            Debug.Log("Derived Static Func, BSF = " + BaseClass.BSF);
        }

        public void BMFunc()
        {
            Debug.Log("Derived Member Func, BMF = " + this.BMF);
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static class DerivedClassExtensions
    {
        /// <summary>
        /// 静态方法的扩展。前提是类或者字段必须显式的以public定义。
        /// </summary>
        public static int GetSomeData(this DerivedClass obj)
        {
            Debug.Log("GetSomeData ret = " + obj.DMF);
            return obj.DMF;
        }

        public static int GetSomeBaseData(this BaseClass obj)
        {
            Debug.Log("GetSomeBaseData ret = " + obj.BMF);
            return obj.BMF;
        }

        // 泛型Extension Method，注意：无法直接用object类型的参数约束泛型，只能是具体类型
        public static void GenericMethodOfString(this DerivedClass obj)
        {
            // Fixing the type argument here gives callers a non-generic method that takes only the
            // object.
            obj.GenericMethod<String>();
        }
    }

}
