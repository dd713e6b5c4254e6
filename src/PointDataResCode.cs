/// <summary>
/// Result codes: 200 means success, 10000–10007 are error kinds, and TimeOut uses a separate, much
/// larger number.
/// </summary>
public enum PointDataResCode
{
    Success = 200,
    Unkonwn = 10000,
    SignError = 10001,
    ServerAbnormal = 10002,
    ParamError = 10003,
    DataError = 10004,
    DataOverflow = 10005,
    DataGzipError = 10006,
    DataJsonError = 10007,
    TimeOut = 1592459999,
}
