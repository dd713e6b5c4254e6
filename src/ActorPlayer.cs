using Entity;

/// <summary>
/// 其他玩家的行为组件：每帧执行实体当前的动作状态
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
    }
}
