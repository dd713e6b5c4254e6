/// <summary>
/// Server environment choices, numbered from zero in declaration order.
/// </summary>
public enum ServerDefine
{
    SERVER_LOCAL_TEST,
    SERVER_CHINA_PRINELIN,
    SERVER_OUTNET_DEMO,
    SERVER_OVERSEAS_TEST,
    SERVER_OVERSEAS_OFFICIAL,
    SERVER_CHINA_CHANNEL,
    SERVER_TV,
}
