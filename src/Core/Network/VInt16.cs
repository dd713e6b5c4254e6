/*
 * Encodes and decodes a 16-bit signed integer in BitConverter's machine byte order, with one
 * shared instance for codec use.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Network
{
    /// <summary>
    /// 16位整形
    /// </summary>
    public class VInt16 : VObject
    {
        private static VInt16 m_instance = new VInt16();

        /// <summary>
        /// 单例
        /// </summary>
        public static VInt16 Instance
        {
            get { return m_instance; }
        }

        public VInt16()
            : base(typeof(Int16), VType.V_INT16, Marshal.SizeOf(typeof(Int16))) { }

        public VInt16(object vValue)
            : base(typeof(Int16), VType.V_INT16, vValue) { }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToInt16 throws OverflowException above 32767; 258 encodes as {0x02, 0x01} on
            // a little-endian machine.
            byte[] data = BitConverter.GetBytes(Convert.ToInt16(vValue));

            return data;
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] decodeBytes = new byte[VTypeLength];
            Buffer.BlockCopy(data, index, decodeBytes, 0, VTypeLength);
            // Advances the caller's cursor so that successive Decode calls read consecutive
            // fields.
            index += VTypeLength;
            return BitConverter.ToInt16(decodeBytes, 0);
        }
    }
}
