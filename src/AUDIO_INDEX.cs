/// <summary>
/// 小游戏音效在 AudioFiles 表中的ID
/// </summary>
public enum AUDIO_INDEX
{
    BACK = 170001,
    OK = 170002,
    SUCCESS = 170003,
    WHACK = 170004,
    WRONG = 170005,
}
