/*
 * Default header: its length is 4, and Decode returns 0 and leaves the offset unchanged; both
 * methods are virtual.
 */
namespace Core.Network
{
    using System.Net.Sockets;
    public class ReceiveMessageHeader
    {
        public virtual int GetHeaderLength()
        {
            return 4;
        }

        public virtual int Decode(byte[] buffer, ref int offset)
        {
            return 0;
        }
    }
}
