using System.Collections.Generic;
using Core;
using ExcelParser;

/// <summary>
/// Rows of the CommonVoice tables (voice name without extension and its bundle), in the current
/// language unless one is given.
/// </summary>
public static class CommonVoiceParse
{
    private static LanguageDefine __Cur()
    {
        return TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
    }

    public static string GetVoiceByID(int id)
    {
        return GetVoiceByID(id, __Cur());
    }

    public static string GetVoiceByID(int id, LanguageDefine language)
    {
        if (language == LanguageDefine.CN)
        {
            var bean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(id);
            return bean != null ? bean.Voice : string.Empty;
        }
        var enBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(id);
        return enBean != null ? enBean.Voice : string.Empty;
    }

    public static string GetVoiceAbNameByID(int id)
    {
        return GetVoiceAbNameByID(id, __Cur());
    }

    public static string GetVoiceAbNameByID(int id, LanguageDefine language)
    {
        if (language == LanguageDefine.CN)
        {
            var bean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(id);
            return bean != null ? bean.AbName : string.Empty;
        }
        var enBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(id);
        return enBean != null ? enBean.AbName : string.Empty;
    }

    /// <summary>
    /// Voice names of a group: the rows whose id divided by 100 is the group, e.g. 1601 holds
    /// 160101, 160102 and so on, in id order.
    /// </summary>
    public static List<string> GetVoiceList(int group)
    {
        var result = new List<string>();
        var ids = new List<int>();
        var dic = __Cur() == LanguageDefine.CN ? DataMgrBase<CommonVoice_zh_CNMgr>.instance.idDataDic : DataMgrBase<CommonVoice_ENMgr>.instance.idDataDic;
        foreach (var key in dic.Keys)
        {
            int id = (int)key;
            if (id / 100 == group)
            {
                ids.Add(id);
            }
        }
        ids.Sort();
        foreach (var id in ids)
        {
            result.Add(GetVoiceByID(id));
        }
        return result;
    }
}
