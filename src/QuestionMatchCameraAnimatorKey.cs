/// <summary>
/// String constants naming the camera rig's animator states, such as Start, which PlayCameraEnter
/// plays when the camera enters the match.
/// </summary>
public class QuestionMatchCameraAnimatorKey
{
    public const string Start = "start";                // 开场
    public const string Result = "result";              // 结算
    public const string EndFilp = "end_filp";           // 翻盘结束
    public const string BossAngry = "boss_angry";       // boss发怒
    public const string EndBattle = "end_battle";       // 避免战斗结束后播放"应战"动画导致镜头动画混乱
    public const string StartFilp = "start_filp";       // 翻盘
    public const string SlowMotion = "slow_motion";     // 镜头慢动作
    public const string StartBattle = "start_battle";   // 战斗开始
}
