/// <summary>
/// Voice prompt off/on switch, where OFF is 0 and ON is 1.
/// </summary>
public enum VoicePromptEnum
{
    OFF,
    ON,
}
