/*
 * Looks up values for one creature id: model, card, bundle and scale values come from the
 * OceanCreature row, and names, descriptions and voice clip and bundle names come from the Chinese
 * or English description row. Each call fetches the row again through the table manager's
 * singleton, so the tables must be loaded first. A missing row gives an empty string, or a scale
 * of 1. The one-argument overloads check the language once and forward to the two-argument form.
 * The food and feed voice getters have no such overload.
 */
using Core;
using ExcelParser;

/// <summary>
/// Creature facts from the OceanCreature table and its texts and voices from the
/// OceanCreatureDes tables. Without isCN the current language is used; isCN true reads the
/// Chinese row, false the English one. Voice names come without extension.
/// </summary>
public static class CreatureParse
{
    /// <summary>
    /// True only when the current language is exactly CN; every other language reads the English
    /// table.
    /// </summary>
    private static bool __IsCN()
    {
        return TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN;
    }

    private static OceanCreatureBean __Base(int id)
    {
        return DataMgrBase<OceanCreatureMgr>.instance.GetDataById(id);
    }

    /// <summary>
    /// Which description table is read decides the language of the text, so passing isCN overrides
    /// the current setting.
    /// </summary>
    private static OceanCreatureDes_zh_CNBean __Cn(int id)
    {
        return DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(id);
    }

    private static OceanCreatureDes_enBean __En(int id)
    {
        return DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(id);
    }

    public static string GetName(int id)
    {
        return GetName(id, __IsCN());
    }

    public static string GetName(int id, bool isCN)
    {
        // A missing Chinese row yields an empty string; it does not fall back to the English row.
        if (isCN) { var b = __Cn(id); return b != null ? b.Name : string.Empty; }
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

    /// <summary>
    /// Pairs with GetNameVoice: that method gives the clip name, and this one gives the bundle that
    /// holds the clip.
    /// </summary>
    public static string GetNameVoiceAB(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.VoiceAbName : string.Empty; }
        var e = __En(id); return e != null ? e.VoiceAbName : string.Empty;
    }

    public static string GetBriefDescription(int id)
    {
        return GetBriefDescription(id, __IsCN());
    }

    public static string GetBriefDescription(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.BriefDescription : string.Empty; }
        var e = __En(id); return e != null ? e.BriefDescription : string.Empty;
    }

    public static string GetBriefDescriptionVoice(int id)
    {
        return GetBriefDescriptionVoice(id, __IsCN());
    }

    public static string GetBriefDescriptionVoice(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.BriefDescriptionVoice : string.Empty; }
        var e = __En(id); return e != null ? e.BriefDescriptionVoice : string.Empty;
    }

    public static string GetBriefDescriptionVoiceAB(int id)
    {
        return GetBriefDescriptionVoiceAB(id, __IsCN());
    }

    public static string GetBriefDescriptionVoiceAB(int id, bool isCN)
    {
        if (isCN) { var b = __Cn(id); return b != null ? b.BriefDescriptionVoiceAbName : string.Empty; }
        var e = __En(id); return e != null ? e.BriefDescriptionVoiceAbName : string.Empty;
    }

    /// <summary>
    /// With no isCN overload, the language is always the one current at call time.
    /// </summary>
    public static string GetFoodTeachVoice(int id)
    {
        if (__IsCN()) { var b = __Cn(id); return b != null ? b.FoodVoice : string.Empty; }
        var e = __En(id); return e != null ? e.FoodVoice : string.Empty;
    }

    public static string GetFoodTeachVoiceAB(int id)
    {
        if (__IsCN()) { var b = __Cn(id); return b != null ? b.FoodVoiceAbName : string.Empty; }
        var e = __En(id); return e != null ? e.FoodVoiceAbName : string.Empty;
    }

    public static string GetFeedTeachVoice(int id)
    {
        if (__IsCN()) { var b = __Cn(id); return b != null ? b.FeedVoice : string.Empty; }
        var e = __En(id); return e != null ? e.FeedVoice : string.Empty;
    }

    public static string GetFeedTeachVoiceAB(int id)
    {
        if (__IsCN()) { var b = __Cn(id); return b != null ? b.FeedVoiceAbName : string.Empty; }
        var e = __En(id); return e != null ? e.FeedVoiceAbName : string.Empty;
    }

    public static string GetModel(int id)
    {
        // Model, bundle, card and scale do not depend on language, so they come from the base
        // OceanCreature row.
        var b = __Base(id); return b != null ? b.Model : string.Empty;
    }

    /// <summary>
    /// Bundle of the creature's same-size model (Model + "_samesize").
    /// </summary>
    public static string GetSamesizePrefabAbName(int id)
    {
        var b = __Base(id); return b != null ? b.AbnameSamesize : string.Empty;
    }

    /// <summary>
    /// Card sprite name (without extension); the sprite is in GetCreatureSpriteAB.
    /// </summary>
    public static string GetCard(int id)
    {
        var b = __Base(id); return b != null ? b.Card : string.Empty;
    }

    public static string GetCreatureSpriteAB(int id)
    {
        var b = __Base(id); return b != null ? b.IconAbname : string.Empty;
    }

    public static string GetPuzzleCardPrefabAB(int id)
    {
        var b = __Base(id); return b != null ? b.CardAbname : string.Empty;
    }

    public static float GetScale(int id)
    {
        // A missing row gives a scale of 1, so an unknown creature is treated as unscaled.
        var b = __Base(id); return b != null ? b.Scale : 1f;
    }
}
