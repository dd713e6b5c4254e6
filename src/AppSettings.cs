/*
 * Keeps the app's user settings in a singleton and stores them through Unity PlayerPrefs. Init
 * calls LoadSetting, which does one of two things. If the stored marker is set, it reads the
 * stored values. Otherwise, as on a first run, it resets every field to its default and writes
 * everything back, marker included. First-login and guide id can also be saved and read one at a
 * time, and privacy-policy consent lives only in PlayerPrefs.
 */
using UnityEngine;
using Core;
using XLua;
using Common;

[Hotfix]
public class AppSettings : TSingleton<AppSettings>
{
    public LanguageDefine language = LanguageDefine.CN;

    public VoicePromptEnum voicePromptEnum = VoicePromptEnum.ON;

    public MusicBgEnum musicBgEnum = MusicBgEnum.ON;

    public float tvVolume = 0.5f;

    int tvFirstLogin = -1;

    int tvGuideId = 0;

    #region public method

    public void Init()
    {
        LoadSetting();
    }

    public void UnInit()
    {

    }

    public void LoadSetting()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so any value other than 1, a fresh
        // install included, takes the default branch.
        int _initSettingsState = PlayerPrefs.GetInt(SettingsKey.InitSettings);
        if (_initSettingsState == 1)
        {
            // Language is always set to CN here; this class neither reads it from nor writes it to
            // PlayerPrefs.
            language = LanguageDefine.CN;
            voicePromptEnum = (VoicePromptEnum)PlayerPrefs.GetInt(SettingsKey.VoicePromptSetting);
            musicBgEnum = (MusicBgEnum)PlayerPrefs.GetInt(SettingsKey.MusicBgSetting);

            tvVolume = PlayerPrefs.GetFloat(SettingsKey.TVVolumeSetting, 0.5f);

            tvFirstLogin = PlayerPrefs.GetInt(SettingsKey.TodayFirstLogin, -1);

            tvGuideId = PlayerPrefs.GetInt(SettingsKey.TVGuideId, 0);            
        }
        else
        {
            SetDefault();
            // Saving at once writes InitSettings = 1, so the next LoadSetting reads the stored
            // values instead of resetting them.
            SaveSettings();
        }
    }

    public void SetDefault()
    {
        language = LanguageDefine.CN;
        voicePromptEnum = VoicePromptEnum.ON;
        musicBgEnum = MusicBgEnum.ON;
        tvVolume = 0.5f;
        tvFirstLogin = -1;
        tvGuideId = 0;
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetInt(SettingsKey.InitSettings, 1);
        PlayerPrefs.SetInt(SettingsKey.VoicePromptSetting, (int)voicePromptEnum);
        PlayerPrefs.SetInt(SettingsKey.MusicBgSetting, (int)musicBgEnum);
        PlayerPrefs.SetFloat(SettingsKey.TVVolumeSetting, tvVolume);
        PlayerPrefs.SetInt(SettingsKey.TodayFirstLogin, tvFirstLogin);
        PlayerPrefs.SetInt(SettingsKey.TVGuideId, tvGuideId);
    }

    public LanguageDefine GetSystemLanguage()
    {
        // The channel check comes first, so on CHINAIOS the device language is ignored. Elsewhere
        // only Chinese and ChineseSimplified give CN, and every other language, ChineseTraditional
        // included, gives EN.
        if (ChannelConst.channelType == ChannelDefine.CHINAIOS)
        {
            return LanguageDefine.CN;
        }
        SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified)
        {
            return LanguageDefine.CN;
        }
        return LanguageDefine.EN;
    }

    #endregion    

    public bool GetAgreePrivacyPolicy()
    {
        int _agreedPrivacyPolicyState = PlayerPrefs.GetInt(SettingsKey.AgreePrivacyPolicy);
        if(_agreedPrivacyPolicyState == 1)
        {
            return true;
        }
        return false;
    }

    public void SaveAgreePrivacyPolicy()
    {
        PlayerPrefs.SetInt(SettingsKey.AgreePrivacyPolicy, 1);
    }

    public void SaveTodayFirstLogin()
    {
        tvFirstLogin = Common.Utils.GetTodayOfYear();
        PlayerPrefs.SetInt(SettingsKey.TodayFirstLogin, tvFirstLogin);
    }

    public int GetTvFirstLogin()
    {
        // Re-reads PlayerPrefs on each call and overwrites the field; -1 means nothing has been
        // stored yet.
        tvFirstLogin = PlayerPrefs.GetInt(SettingsKey.TodayFirstLogin, -1);
        return tvFirstLogin;
    }
    public void SaveTvGuideId(int id)
    {
        tvGuideId = id;
        PlayerPrefs.SetInt(SettingsKey.TVGuideId, tvGuideId);
    }

    public int GetTvGuideId()
    {
        tvGuideId = PlayerPrefs.GetInt(SettingsKey.TVGuideId, 0);
        return tvGuideId;
    }
}
