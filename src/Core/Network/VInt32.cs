/*
 * Encodes and decodes a 32-bit signed integer using BitConverter, so the bytes follow the
 * machine's byte order.
 */
using System;
using System.Runtime.InteropServices;

namespace Core.Network
{
    /// <summary>
    /// 32位整形
    /// </summary>
    public class VInt32 : VObject
    {
        private static VInt32 m_instance = new VInt32();

        /// <summary>
        /// 单例
        /// </summary>
        public static VInt32 Instance
        {
            get { return m_instance; }
        }

        public VInt32()
            : base(typeof(int), VType.V_INT32, Marshal.SizeOf(typeof(int))) { }

        public VInt32(object vValue)
            : base(typeof(int), VType.V_INT32, vValue) { }

        public override byte[] Encode(object vValue)
        {
            // Convert.ToInt32 rounds a double to the nearest even integer, so 2.5 encodes as 2,
            // and it throws OverflowException beyond the int range.
            byte[] data = BitConverter.GetBytes(Convert.ToInt32(vValue));

            return data;
        }

        public override object Decode(byte[] data, ref int index)
        {
            byte[] decodeBytes = new byte[VTypeLength];
            // Reads VTypeLength bytes starting at index; if too few bytes are left, BlockCopy
            // throws ArgumentException.
            Buffer.BlockCopy(data, index, decodeBytes, 0, VTypeLength);
            index += VTypeLength;
            return BitConverter.ToInt32(decodeBytes, 0);
        }
    }
}
