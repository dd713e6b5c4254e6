/// <summary>
/// Sex values, with None as the unset zero default.
/// </summary>
public enum SexEnum
{
    None,
    Boy,
    Girl,
}
