/// <summary>
/// Error codes of the dialogs the client raises itself.
/// </summary>
public enum DialogMessageType
{
    CONNECT_SERVER_FAILED = 10001,
    NET_TIME_OUT = 10003,
}
