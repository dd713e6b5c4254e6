/// <summary>
/// Off/on switch where OFF is 0 and ON is 1.
/// </summary>
public enum MusicBgEnum
{
    OFF,
    ON,
}
