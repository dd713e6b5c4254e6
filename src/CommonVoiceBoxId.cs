/// <summary>
/// Named ids for shared voice entries; values are explicit and not ordinal.
/// </summary>
public enum CommonVoiceBoxId
{
    EnterHandbook = 1201,
}
