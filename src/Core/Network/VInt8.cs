/*
 * Encodes and decodes a signed byte as a single raw byte, with one shared instance like VInt16 and
 * VInt32.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Network
{
    /// <summary>
    /// 8位整形
    /// </summary>
    public class VInt8 : VObject
    {
        private static VInt8 m_instance = new VInt8();

        /// <summary>
        /// 单例
        /// </summary>
        public static VInt8 Instance
        {
            get { return m_instance; }
        }

        public VInt8()
            : base(typeof(sbyte), VType.V_INT8, Marshal.SizeOf(typeof(sbyte))) { }

        public VInt8(object vValue)
            : base(typeof(sbyte), VType.V_INT8, vValue) { }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToSByte rejects values outside -128..127, and the byte cast then keeps the
            // bit pattern, so -1 is written as 0xFF.
            var b = (byte)Convert.ToSByte(vValue);
            return new byte[] { b };
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] decodeBytes = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, decodeBytes, 0, VTypeLength);
            // Moves index past the bytes just read so that the next field decodes from the right
            // place.
            index += VTypeLength;
            // The sbyte cast keeps the bit pattern, so 0xFF is read back as -1.
            return unchecked((sbyte)decodeBytes[0]);
        }
    }
}
