/*
 * Names the PlayerPrefs keys that AppSettings reads and writes. The fields are static and not
 * readonly, so any reassignment would change which stored entry is used.
 */
using UnityEngine;

public class SettingsKey
{
    public static string InitSettings = "InitSettings";

    public static string LanguageSetting = "LanguageSetting";

    public static string VoicePromptSetting = "VoicePromptSetting";

    public static string MusicBgSetting = "MusicBgSetting";

    public static string AgreePrivacyPolicy = "AgreePrivacyPolicy";

    public static string TVVolumeSetting = "TVVolumeSetting";

    public static string TodayFirstLogin = "TodayFirstLogin";

    public static string TVGuideId = "TVGuideId";
}
