/// <summary>
/// 主题中一个游戏环节的数据
/// </summary>
public class GameWarp
{
    /// <summary>
    /// Public fields set directly by callers; nothing here validates them.
    /// </summary>
    public int GameId;
    public string GameBgName;
    public string AbName;
    public TopicGameType Type;
}
