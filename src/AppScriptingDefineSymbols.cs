/// <summary>
/// String names of scripting define symbols for hotfix, language, debug or release mode and server
/// selection; of the SERVER_ fields only SERVER_LOCAL_TEST is initialised, and the others stay
/// null.
/// </summary>
public class AppScriptingDefineSymbols
{
    public static string HOTFIX_ENABLE = "HOTFIX_ENABLE";

    public static string LANGUAGE_CN = "LANGUAGE_CN";
    public static string LANGUAGE_EN = "LANGUAGE_EN";


    public static string GAME_DEBUG_MODE = "GAME_DEBUG_MODE";
    public static string GAME_RELEASE_MODE = "GAME_RELEASE_MODE";

    
    public static string SERVER_CHINA_TAOMI;
    public static string SERVER_OVERSEAS_TEST;
    public static string SERVER_OVERSEAS_OFFICIAL;
    
    public static string SERVER_LOCAL_TEST = string.Empty;
}
