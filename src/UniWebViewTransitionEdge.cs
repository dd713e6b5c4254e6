/// <summary>
/// Screen edges for a web view transition, with None as the zero default.
/// </summary>
public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right,
}
