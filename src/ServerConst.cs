/// <summary>
/// The server set this build talks to, read from SERVER.txt at start.
/// </summary>
public static class ServerConst
{
    public static ServerDefine ServerType;

    public static bool IsServerPrineLin()
    {
        return ServerType == ServerDefine.SERVER_CHINA_PRINELIN;
    }
}
