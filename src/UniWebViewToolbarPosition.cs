/// <summary>
/// Web view toolbar placement, top or bottom, with Top as the default.
/// </summary>
public enum UniWebViewToolbarPosition
{
    Top,
    Bottom,
}
