/// <summary>
/// Message names as string constants. Most ask for game objects or entities to be created, covering
/// PaoTai, actors, bullets and several particle effects. Others recycle bullets, show or hide
/// answer and emotion info, or report that a scene finished loading. The string value identifies
/// the message, not the constant's name. Because these are const, each value is copied into the
/// calling code at compile time, so a changed value only takes effect where dependent code is
/// rebuilt.
/// </summary>
public static class TriggerMsg
{
    public const string InitGameUIInfo = "InitGameUIInfo";
    public const string CreatPaoTaiGo = "CreatPaoTaiGo";
    public const string CreatActorsGo = "CreatActorsGo";
    public const string CreatBulletGo = "CreatBulletGo";
    public const string CreatBossRuChangParticleGo = "CreatBossRuChangParticleGo";
    public const string CreatBossDieParticleGo = "CreatBossDieParticleGo";
    public const string CreatBossDiveParticleGo = "CreatBossDiveParticleGo";
    public const string CreatBossTiaoYueParticleGo = "CreatBossChuShuiParticleGo";
    public const string CreatPaoJiZhongParticleGo = "CreatPaoJiZhongParticleGo";
    public const string CreatPaoTaiEntity = "CreatPaoTaiEntity";
    public const string CreatActorEntity = "CreatActorEntity";
    public const string CreatParticleEntity = "CreatParticleEntity";
    public const string CreatBulletEntity = "CreatBulletEntity";
    public const string RecycleBullet = "RecycleBullet";
    public const string InitCircleItem = "InitCircleItem";
    public const string ShowSelfAnswerInfo = "ShowSelfAnswerInfo";
    public const string OnActorAnswer = "OnActorAnswer";
    public const string ShowActorEmotion = "ShowActorEmotion";
    public const string HideActorEmotion = "HideActorEmotion";
    public const string LoadSceneFinished = "LoadSceneFinished";
}
