/*
 * Update does nothing until theEntity is set. After that it first advances the entity's motion
 * state and then calls the manager's enter or leave method. One of the two runs on every frame, so
 * the same call repeats for as long as the player stays on or off screen.
 */
using Entity;

/// <summary>
/// 其他玩家的行为组件：每帧执行实体当前的动作状态；靠近自己且在视野内时显示名字提示（和聊天气泡）
/// </summary>
public class ActorPlayer : ActorParent<GamePlayerEntity>
{
    protected override void Update()
    {
        if (theEntity == null)
        {
            return;
        }

        theEntity.CurMotion.Porcess(theEntity);

        GamePlayerEntityManager manager = Core.TSingleton<GamePlayerEntityManager>.GetInstance();
        if (theEntity.IsNearMyselfPlayer() && theEntity.IsInView())
        {
            manager.GamePlayerEnterScreen(theEntity);
        }
        else
        {
            manager.GamePlayerLeaveScreen(theEntity);
        }
    }
}
