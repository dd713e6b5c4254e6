using Common;
using Core;
using ExcelParser;

/// <summary>
/// The language of the game (from AppSettings) and the lookups that follow it: texts from the
/// Msg tables, voices from the CommonVoice tables. Look-ups answer once the tables have loaded.
/// </summary>
public class LocalizationConfig : TSingleton<LocalizationConfig>
{
    public static string BroadcastChangeLanguageMsg = "LocalizationConfig.BroadcastChangeLanguageMsg";

    private LanguageDefine m_curLanguage = AppConst.LanVersion;

    public void Init()
    {
        m_curLanguage = TSingleton<AppSettings>.GetInstance().language;
    }

    public void UnInit()
    {
        m_curLanguage = AppConst.LanVersion;
    }

    public LanguageDefine GetCurLanguage()
    {
        return m_curLanguage;
    }

    /// <summary>
    /// Text of a Msg id in the current language; empty when the id has no row.
    /// </summary>
    public string GetStringByName(int id)
    {
        if (m_curLanguage == LanguageDefine.CN)
        {
            var bean = DataMgrBase<Msg_zh_CNMgr>.instance.GetDataById(id);
            return bean != null ? bean.Msg : string.Empty;
        }
        var enBean = DataMgrBase<Msg_enMgr>.instance.GetDataById(id);
        return enBean != null ? enBean.Msg : string.Empty;
    }

    /// <summary>
    /// Asset name (with .ogg) of a common voice; followLanguage false takes the voice of the
    /// language the app ships in.
    /// </summary>
    public string GetVoiceNameWithLanguage(int id, bool followLanguage = true)
    {
        string voice = CommonVoiceParse.GetVoiceByID(id, __VoiceLanguage(followLanguage));
        return string.IsNullOrEmpty(voice) ? string.Empty : Utils.GetAssetName(voice, AssetSuffixEnum.ogg);
    }

    public string GetVoiceAssetBundelWithLanguage(int id, bool followLanguage = true)
    {
        return CommonVoiceParse.GetVoiceAbNameByID(id, __VoiceLanguage(followLanguage));
    }

    private LanguageDefine __VoiceLanguage(bool followLanguage)
    {
        return followLanguage ? m_curLanguage : AppConst.LanVersion;
    }
}
