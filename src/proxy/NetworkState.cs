/*
 * Names the states a network connection can be in.
 */
namespace proxy
{
    /// <summary>
    /// 网络连接状态
    /// </summary>
    public enum NetworkState
    {
        None,
        Connect,
        Reconnect,
        End,
    }
}
