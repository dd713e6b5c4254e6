using Core;
using UnityEngine.UI;

/// <summary>
/// A Text whose content is set from a Msg id in the current language, or from a string that
/// is already localized.
/// </summary>
public class LocalizedText : Text
{
    public void SetLocalizationName(string localizedString)
    {
        text = localizedString;
    }

    /// <summary>
    /// The Msg text of id, its {0}, {1}... filled with args.
    /// </summary>
    public void SetLocalizationName(int id, params object[] args)
    {
        string msg = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(id);
        text = args != null && args.Length > 0 ? string.Format(msg, args) : msg;
    }
}
