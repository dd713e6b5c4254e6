/// <summary>
/// 主题里的游戏环节类型
/// </summary>
public enum TopicGameType
{
    Video,
    Question,
    AnimalGame,
    Scene,
    Card,
    WordGame,
}
