/// <summary>
/// TV remote key event phases, with None as the zero default.
/// </summary>
public enum TvEventType
{
    None,
    KeyDown,
    KeyLongPress,
    KeyUp,
}
