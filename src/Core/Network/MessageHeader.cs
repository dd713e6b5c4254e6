/*
 * Builds and parses a 16-bit message header made of a total length followed by a protocol id. Init
 * records a body length plus the header size. Encode writes both fields in that order, and Decode
 * reads them back in the same order while advancing the caller's offset.
 */
using UnityEngine;
using System;
using Object = System.Object;

namespace Core.Network
{
    /// <summary>
    /// 消息头部
    /// </summary>
    public class MessageHeader
    {
        /// <summary>
        /// 消息长度(包括头部)
        /// </summary>
        private int m_msgLength;
        /// <summary>
        /// 协议编号
        /// </summary>
        private ushort m_commonId;

        /// <summary>
        /// 初始化
        /// </summary>

        public void Init(ushort messageLen, ushort commonId)
        {
            // The stored length covers both header and body. For example, a 10-byte body gives 10
            // plus twice VUInt16's VTypeLength.
            m_msgLength = messageLen + this.GetHeaderLength();
            m_commonId = commonId;
        }

        /// <summary>
        /// 获取 头文件（长度-协议号‘）的字节长度
        /// </summary>
        /// <returns></returns>
        public int GetHeaderLength()
        {
            return VUInt16.Instance.VTypeLength + VUInt16.Instance.VTypeLength;
        }


        public byte[] Encode()
        { 
            var data = new byte[this.GetHeaderLength()];
            int temp = 0;

            var len = VUInt16.Instance.Encode(m_msgLength); //2
            len.CopyTo(data, temp);
            temp += len.Length; // 2

            var commandId = VUInt16.Instance.Encode(m_commonId);
            commandId.CopyTo(data, temp);

            return data;
        }

        public int Decode(byte[] buffer, ref int offset)
        {
            m_msgLength = (ushort)VUInt16.Instance.Decode(buffer, ref offset); //2
            m_commonId = (ushort)VUInt16.Instance.Decode(buffer, ref offset); //2

            // Returns the total length exactly as read, header included, not the body length.
            return m_msgLength;
        }
    }
}
