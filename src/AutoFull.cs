/// <summary>
/// Two-value option, None or Auto, with None as the zero default.
/// </summary>
public enum AutoFull
{
    None,
    Auto,
}
