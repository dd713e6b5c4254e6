using Core;

/// <summary>
/// Text of a Msg table id in the current language.
/// </summary>
public static class MsgParse
{
    public static string GetMsg(int id)
    {
        return TSingleton<LocalizationConfig>.GetInstance().GetStringByName(id);
    }
}
