/*
 * Network constants: a client command offset, a socket-connected command id, TCP network kinds and
 * value width codes.
 */
namespace Core.Network
{
    internal enum CommadOffset
    {
        Client = -1100,
    }

    public enum NetworkCommand
    {
        /// <summary>
        /// SocketConnected is -1101, one below the Client offset of -1100.
        /// </summary>
        SocketConnected = -1101,
    }

    public enum TcpNetworkType
    {
        CommonNetwork = 1,
        GameNetwork = 2,
        RouteNetwork = 3,
    }

    public enum VType
    {
        V_INT8 = 0,
        V_UINT16 = 1,
        V_INT16 = 2,
        V_UINT32 = 3,
        V_INT32 = 4,
    }
}
