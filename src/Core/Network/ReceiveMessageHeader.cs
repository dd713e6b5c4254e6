/*
 * Parses the header the server sends: a 32-bit total length, a 32-bit ack that is read and
 * dropped, and an 8-bit verify code. It returns the body length.
 */
namespace Core.Network
{
    /// <summary>
    /// 服务器下发的协议 头文件
    /// </summary>
    public class ReceiveMessageHeader
    {
        private int m_msgLength;
        private sbyte m_verifyCode;


        /// <summary>
        /// 获取 头文件字节长度(消息长度 + ack + 验证码)
        /// </summary>
        public int GetHeaderLength()
        {
            return VInt32.Instance.VTypeLength + VInt32.Instance.VTypeLength + VInt8.Instance.VTypeLength;
        }

        public int Decode(byte[] buffer, ref int offset)
        {
            // Using the inline sizes 4, 4 and 1, a length field of 25 leaves 16 body bytes.
            m_msgLength = (int)VInt32.Instance.Decode(buffer, ref offset) - this.GetHeaderLength();//4
            VInt32.Instance.Decode(buffer, ref offset);//4 ack
            m_verifyCode = (sbyte)VInt8.Instance.Decode(buffer, ref offset);//1

            return m_msgLength;
        }
    }
}
