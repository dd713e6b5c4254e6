using Umeng;

/// <summary>
/// The game's analytics over Umeng: starts it for the current channel, counts each guide step
/// reached as a "guide" event and each download failure as an event of its error type.
/// </summary>
public class YouMengManager : Core.TSingleton<YouMengManager>
{
    private const string AppKey = "YOUR_UMENG_APP_KEY";

    public void Init()
    {
        GA.StartWithAppKeyAndChannelId(AppKey, AppConst.GetCurChannel());
    }

    public static void SetGuideData(string step)
    {
        GA.Event("guide", step);
    }

    public static void SetErrorData(string errorType, string url)
    {
        GA.Event(errorType, url);
    }
}
