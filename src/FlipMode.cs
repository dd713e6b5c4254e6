/// <summary>
/// Flip direction, with RightToLeft as the zero default.
/// </summary>
public enum FlipMode
{
    RightToLeft,
    LeftToRight,
}
