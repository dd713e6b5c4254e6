/// <summary>
/// Supported languages; English is declared first, so it is the zero default.
/// </summary>
public enum LanguageDefine
{
    EN,
    CN,
}
