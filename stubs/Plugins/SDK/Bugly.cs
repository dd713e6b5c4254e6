// Stand-in for the Bugly crash-report SDK: it keeps its settings and reports nowhere.
public enum LogSeverity { LogException }

public static class BuglyAgent
{
    internal static bool debugMode { get; private set; }
    internal static bool handlerEnabled { get; private set; }
    internal static string appId { get; private set; }
    internal static LogSeverity autoReportLevel { get; private set; } = LogSeverity.LogException;

    public static void ConfigDebugMode(bool enable) => debugMode = enable;
    public static void InitWithAppId(string id) => appId = id;
    public static void EnableExceptionHandler() => handlerEnabled = true;
    public static void ConfigAutoReportLogLevel(LogSeverity level) => autoReportLevel = level;
}
