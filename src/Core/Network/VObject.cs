/*
 * Base for the codecs of network value types. Each subclass turns a value into bytes and reads one
 * back from a buffer, advancing a shared index by the number of bytes it consumed.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Network
{
    /// <summary>
    /// 网络数据类型基类
    /// </summary>
    public abstract class VObject
    {
        private int m_typeLength;

        public VObject(Type type, VType vType, int typeLength)
        {
            m_typeLength = typeLength;
        }

        /// <summary>
        /// The length comes from Marshal.SizeOf(type), for example 2 for UInt16.
        /// </summary>
        public VObject(Type type, VType vType, object vValue)
            : this(type, vType, Marshal.SizeOf(type)) { }

        /// <summary>
        /// 类型字节长度
        /// </summary>
        public int VTypeLength
        {
            get { return m_typeLength; }
        }

        public abstract byte[] Encode(object vValue);

        /// <summary>
        /// Implementations read starting at index and move index past what they read, so several
        /// Decode calls can follow each other over one buffer.
        /// </summary>
        public abstract object Decode(byte[] data, ref int index);
    }
}
