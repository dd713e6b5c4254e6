/*
 * Codec for unsigned 16-bit values, two bytes each, written in the machine's byte order through
 * BitConverter. The static Instance gives callers one shared codec.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Network
{
    /// <summary>
    /// 16位无符号整形
    /// </summary>
    public class VUInt16 : VObject
    {
        private static VUInt16 m_instance = new VUInt16();

        /// <summary>
        /// 单例
        /// </summary>
        public static VUInt16 Instance
        {
            get { return m_instance; }
        }

        public VUInt16()
            : base(typeof(UInt16), VType.V_UINT16, Marshal.SizeOf(typeof(UInt16))) { }

        public VUInt16(object vValue)
            : base(typeof(UInt16), VType.V_UINT16, vValue) { }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535. The byte
            // order is the platform's, so 300 becomes 2C 01 on a little-endian machine.
            byte[] data = BitConverter.GetBytes(Convert.ToUInt16(vValue));

            return data;
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] decodeBytes = new byte[VTypeLength];
            // Two bytes must remain after index. With fewer, BlockCopy throws before index is
            // moved.
            Buffer.BlockCopy(data, index, decodeBytes, 0, VTypeLength);
            index += VTypeLength;
            return BitConverter.ToUInt16(decodeBytes, 0);
        }
    }
}
