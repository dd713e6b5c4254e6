/*
 * Splits a frame into a protocol id and a body, and packs one back into a length-prefixed frame.
 * OnDecode expects data that starts at the 2-byte big-endian command, with no length field.
 * OnEncode writes length, command and body, so the output of OnEncode is not the input OnDecode
 * expects.
 */
using System;

namespace Core.Network
{
    public class MessagePackage
    {
        public ushort command;
        public byte[] body;

        public static MessagePackage OnDecode(byte[] data)
        {
            var pkg = new MessagePackage();
            int temp = 0;

            //common 
            int commandLen = data.Length - 2;
            pkg.command = DecodeMessageCommon(data);  //得到这 前 两位的数据 是协议的 message id
            temp += 2;

            //body
            pkg.body = new byte[commandLen];
            if (commandLen > 0)
            {
                Buffer.BlockCopy(data, temp, pkg.body, 0, commandLen);
            }
            return pkg;
        }

        public byte[] OnEncode()
        {
            // The array size comes from VTypeLength, but each field below comes from BitConverter
            // as 2 bytes, so VTypeLength must equal 2 for the copies to fit.
            int msgLen = VUInt16.Instance.VTypeLength + VUInt16.Instance.VTypeLength + this.body.Length;
            var data = new byte[msgLen];
            int temp = 0;

            // The length field holds only the body size. A 10-byte body with command 0x0102
            // encodes as 00 0A 01 02 followed by the body; values above 65535 keep only their low
            // 16 bits.
            var dataLen = this.EncodeMessageLength(this.body.Length); //2
            dataLen.CopyTo(data, temp);
            temp += dataLen.Length; //2

            var common = this.EncodeCommand(this.command);
            common.CopyTo(data, temp);
            temp += common.Length;//4

            body.CopyTo(data, temp);

            return data;
        }

        private static ushort DecodeMessageCommon(byte[] data)
        {
            int temp = 2;
            var strMessageLen = new byte[temp];
            Buffer.BlockCopy(data, 0, strMessageLen, 0, temp);
            var commonId = BitConverter.ToUInt16(strMessageLen, 0);
            commonId = (ushort)System.Net.IPAddress.NetworkToHostOrder((short)commonId);
            return commonId;
        }

        private byte[] EncodeMessageLength(int len)
        {
            var t = System.Net.IPAddress.HostToNetworkOrder((short)len);
            byte[] data2 = BitConverter.GetBytes(t);
            return data2;
        }

        private byte[] EncodeCommand(ushort common)
        {
            var t = System.Net.IPAddress.HostToNetworkOrder((short)common);
            byte[] data2 = BitConverter.GetBytes(t);
            return data2;
        }
    }
}
