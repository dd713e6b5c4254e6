/// <summary>
/// Records whether a choice was made, with notChoose as the zero default.
/// </summary>
public enum MicroPermissionChoosed
{
    notChoose,
    Choosed,
}
