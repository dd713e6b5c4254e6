/// <summary>
/// Fish play modes, with None as the zero default.
/// </summary>
public enum FishPlayMode
{
    None,
    Transform,
    Accompany,
    Examine,
}
