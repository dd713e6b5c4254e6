/// <summary>
/// Web view content inset adjustment modes, with Automatic as the zero default.
/// </summary>
public enum UniWebViewContentInsetAdjustmentBehavior
{
    Automatic,
    ScrollableAxes,
    Never,
    Always,
}
