using Core;
using ExcelParser;

/// <summary>
/// Vehicle texts and voices from the Vehicle tables. Without isCN the current language is used;
/// isCN true reads the Chinese row, false the English one. A vehicle has two knowledge voices,
/// the second one when isSecond is true. Voice names come without extension.
/// </summary>
public static class VehicleParse
{
    private static bool __IsCN()
    {
        return TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN;
    }

    private static Vehicle_zh_CNBean __Cn(int id)
    {
        return DataMgrBase<Vehicle_zh_CNMgr>.instance.GetDataById(id);
    }

    private static Vehicle_enBean __En(int id)
    {
        return DataMgrBase<Vehicle_enMgr>.instance.GetDataById(id);
    }

    public static string GetName(int id)
    {
        if (__IsCN()) { var b = __Cn(id); return b != null ? b.Name : string.Empty; }
        var e = __En(id); return e != null ? e.Name : string.Empty;
    }

    public static string GetNameVoice(int id)
    {
        return GetNameVoice(id, __IsCN());
    }

    public static string GetNameVoice(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.NameVoice : string.Empty; }
        var e = __En(id); return e != null ? e.NameVoice : string.Empty;
    }

    public static string GetNameVoiceAB(int id)
    {
        return GetNameVoiceAB(id, __IsCN());
    }

    public static string GetNameVoiceAB(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.NameVoiceAbName : string.Empty; }
        var e = __En(id); return e != null ? e.NameVoiceAbName : string.Empty;
    }

    public static string GetBriefDescriptionVoice(int id, bool isCN, bool isSecond = false)
    {
        if (isCN) { var b = __Cn(id); return b == null ? string.Empty : isSecond ? b.KnowledgeVoice2 : b.KnowledgeVoice1; }
        var e = __En(id); return e == null ? string.Empty : isSecond ? e.KnowledgeVoice2 : e.KnowledgeVoice1;
    }

    public static string GetBriefDescriptionVoiceAB(int id, bool isCN, bool isSecond = false)
    {
        if (isCN) { var b = __Cn(id); return b == null ? string.Empty : isSecond ? b.KnowledgeVoiceAbName2 : b.KnowledgeVoiceAbName1; }
        var e = __En(id); return e == null ? string.Empty : isSecond ? e.KnowledgeVoiceAbName2 : e.KnowledgeVoiceAbName1;
    }
}
